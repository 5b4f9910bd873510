namespace SeldeNex.App.Status
{
    /// <summary>
    /// A class containing information about a PIN requested by a user.
    /// </summary>
    public class PINInfo
    {
        /// <summary>
        /// Nullable so an unset value can be told apart from an explicit false.
        /// </summary>
        public bool? IsPINEnable { get; set; }

        /// <summary>
        /// The current PIN.
        /// </summary>
        public string CurrentPIN { get; set; }

        /// <summary>
        /// The new PIN
        /// </summary>
        public string NewPIN { get; set; }

        /// <summary>
        /// Result after submitting the PIN.
        /// </summary>
        public bool? PINSettingResult { get; set; }

        /// <summary>
        /// Null means the user has not chosen whether to defer setting a PIN.
        /// </summary>
        public bool? SetPINLater { get; set; }
    }
}
