using System;

namespace ObviVex.App.Exceptions
{
    /// <summary>
    /// An operation that still failed after all the tries its retry policy allows.
    /// </summary>
    public class RetryPolicyException : Exception
    {
        public RetryPolicyException(string message, Exception innerException) : base(message, innerException)
        {
        }
    }
}
