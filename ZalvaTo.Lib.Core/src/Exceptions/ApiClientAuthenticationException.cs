/*
 * Exception that carries an AuthenticationStatusTypes value set at construction; it derives from
 * Exception, not ApiClientException.
 */
using System;
using ZalvaTo.Lib.Core.Enums;

namespace ZalvaTo.Lib.Core.Exceptions
{
    public class ApiClientAuthenticationException : Exception
    {
        public AuthenticationStatusTypes StatusType { get; private set; }

        public ApiClientAuthenticationException(AuthenticationStatusTypes statusType) {
            StatusType = statusType;
        }
    }
}
