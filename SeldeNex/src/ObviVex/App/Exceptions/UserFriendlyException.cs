using System;
using System.Collections.Generic;

namespace ObviVex.App.Exceptions
{
    /// <summary>
    /// An error with a text the user can read, and whether the action may be tried again.
    /// </summary>
    public class UserFriendlyException : Exception
    {
        public UserFriendlyException(string message) : base(message)
        {
        }

        public UserFriendlyException(string message, Exception innerException) : base(message, innerException)
        {
        }

        public string Description { get; set; }

        public bool ShouldRetryAction { get; set; }

        public string SupportDescription { get; set; }

        public new IDictionary<string, object> Data { get; set; } = new Dictionary<string, object>();
    }
}
