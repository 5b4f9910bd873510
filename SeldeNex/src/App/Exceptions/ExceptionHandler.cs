using System;
using System.Collections.Generic;
namespace SeldeNex.App.Exceptions
{
    public sealed class ExceptionHandler
    {
        /// <summary>
        /// Has an empty body, so reports passed here go nowhere whatever their flags say.
        /// </summary>
        public static async void HandleException(ExceptionProperties ex)
        {}

        /// <summary>
        /// Always returns "Unknown" for both the name and the version.
        /// </summary>
        public static ApplicationInfo GetApplicationInfo()
        {
            return new ApplicationInfo
            {
                Name = "Unknown",
                Version = "Unknown"
            };
        }
    }

    public sealed class ExceptionProperties
    {
        /// <summary>
        /// Sending, logging and saving are all off until a caller turns them on.
        /// </summary>
        public ExceptionProperties()
        {
            SendEmail = false;
            LogException = false;
            SaveToDB = false;
        }

        public Exception ThrownException { get; set; }

        public bool SendEmail { get; set; }

        public EmailProperties EmailProperties { get; set; }

        public bool LogException { get; set; }

        public bool SaveToDB { get; set; }

        /// <summary>
        /// Not set by the constructor, so it is null until assigned.
        /// </summary>
        public List<ExceptionExtraInfo> ExtraInfo { get; set; }

        public ExceptionLocation ExceptionLocation { get; set; }
    }

    public sealed class ExceptionExtraInfo
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }

    public sealed class ExceptionLocation
    {
        public string NameSpace { get; set; }

        /// <summary>
        /// name of the class in which this exception was generated
        /// </summary>
        public string Class { get; set; }

        /// <summary>
        /// name of the method in which the exception happened
        /// </summary>
        public string Method { get; set; }
    }

    /// <summary>
    /// Encapsulates Email content
    /// </summary>
    public sealed class EmailProperties
    {
        /// <summary>
        /// Person who sends the exception report
        /// </summary>
        public string Sender { get; set; }

        /// <summary>
        /// Person who receives the exception report
        /// </summary>
        public string Receiver { get; set; }
    }

    public sealed class ApplicationInfo
    {
        public string Name { get; set; }

        public string Version { get; set; }

    }
}
