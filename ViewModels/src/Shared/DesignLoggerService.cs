/*
 * Implements ILoggerService with empty methods, so every message is discarded.
 */
using SydeNo.Logging;

namespace ViewModels.Shared
{
    public class DesignLoggerService : ILoggerService
	 {
        public void Info(string message) { }
        public void Error(string message) {}
        public void Debug( string message ) { }
    }
}
