/*
 * Exception that stores the username and password passed to its constructors. EmailAttempt takes
 * the username argument and PasswordAttempt the password, both settable only inside the class,
 * alongside the message and an optional inner exception.
 */
using System;

namespace ObviVex.App.Exceptions
{
    public class InvalidLoginCredentialException : Exception
    {
        public string EmailAttempt { get; private set; }
        public string PasswordAttempt { get; private set; }

        public InvalidLoginCredentialException(string username, string password, string message) : base(message)
        {
            this.EmailAttempt = username;
            this.PasswordAttempt = password;
        }

        public InvalidLoginCredentialException(string username, string password, string message, Exception innerException) : base(message, innerException)
        {
            this.EmailAttempt = username;
            this.PasswordAttempt = password;
        }
    }
}
