/*
 * Exception with an empty constructor and one taking a message; it carries no data of its own.
 */
using System;

namespace ObviVex.App.Exceptions
{
    public class AuthTokenExpiryException : Exception
    {
        public AuthTokenExpiryException()
        {
        }

        public AuthTokenExpiryException(string message)
            : base(message)
        {
        }
    }
}
