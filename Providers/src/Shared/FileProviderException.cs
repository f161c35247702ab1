/*
 * Exception that carries a FileProviderExceptionType, set once in the constructor and read-only
 * afterward, with no custom message.
 */
using System;

namespace Providers.Shared
{
    public class FileProviderException : Exception
    {
        public FileProviderExceptionType ExceptionType { get; }

        public FileProviderException(FileProviderExceptionType exceptionType)
        {
            ExceptionType = exceptionType;
        }
    }
}
