/*
 * Configures NLog in the constructor and writes Info, Error and Debug messages through a static
 * logger. Logger and LogManager.Configuration are static, so each new instance replaces the file
 * target and logger used by every instance.
 */
using System;
using NLog;
using NLog.Config;
using NLog.Layouts;
using NLog.Targets;

namespace SydeNo.Logging;

/// <summary>
/// Logger class
/// </summary>
public class LoggerService : ILoggerService
{
	/// <summary>
	/// Logs messages
	/// </summary>
	public static Logger Logger { get; private set; }

	/// <summary>
	/// Logs messages
	/// </summary>
	/// <param name="fileName">The log file name</param>
	public LoggerService(String fileName)
	{
		LoggingConfiguration config = new LoggingConfiguration();

		// Archives roll over daily, are numbered by date, and at most ten are kept.
		FileTarget logfile = new FileTarget("${basedir}/logs/logfile")
		{
			FileName = "${basedir}/logs/" + fileName + ".log",
			Layout = "${date} | ${level} | ${message}",
			ArchiveFileName = "${basedir}/logs/archives/log.{#}.txt",
			ArchiveEvery = FileArchivePeriod.Day,
			ArchiveNumbering = ArchiveNumberingMode.Date,
			MaxArchiveFiles = 10
		};
		config.AddRule(LogLevel.Debug, LogLevel.Fatal, logfile);

		// Apply config
		LogManager.Configuration = config;

		// Info, Error and Debug depend on this static logger, so at least one instance must be
		// constructed before they are called.
		Logger = LogManager.GetCurrentClassLogger();
	}

	/// <inheritdoc />
	public void Info(String message)
	{
		Logger.Log(LogLevel.Info, message);
	}

	/// <inheritdoc />
	public void Error(String message)
	{
		Logger.Log(LogLevel.Error, message);
	}

	/// <inheritdoc />
	public void Debug(String message)
	{
		Logger.Log(LogLevel.Debug, message);
	}
}
