/*
 * Logging abstraction that takes plain messages at info, error or debug level.
 */
namespace SydeNo.Logging
{
    public interface ILoggerService
    {
        void Info(string message);
        void Error(string message);
        void Debug(string message);
    }
}
