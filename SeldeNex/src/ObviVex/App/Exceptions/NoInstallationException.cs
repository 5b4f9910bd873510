/*
 * Exception whose only constructor always supplies the same fixed message, so callers cannot pass
 * their own.
 */
using System;

namespace ObviVex.App.Exceptions
{
    public class NoInstallationException : Exception
    {
        #region Constructors

        public NoInstallationException() 
            : base("No installation found or installation is not under username!")
        {
        }

        #endregion
    }
}
