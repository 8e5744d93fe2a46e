/*
 * Exception that carries only a LocalExceptionType set at construction, with no HTTP response or
 * message.
 */
using System;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Exceptions
{
    public class LocalException : Exception
    {
        public LocalException(LocalExceptionType exceptionType)
        {
            LocalExceptionType = exceptionType;
        }

        public LocalExceptionType LocalExceptionType { get; private set; }
    }
}
