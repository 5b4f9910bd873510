namespace Mobile.Services.Identity
{
    using SeldeNex.App.AppData;

    /// <inheritdoc />
    public class IdentityProvider : IIdentityProvider
    {
        /// <inheritdoc />
        public bool IsHomeOwner => ConfigData.Instance.TypeOfUser == ConfigData.UserTypes.NORMAL;

        /// <inheritdoc />
        public bool IsLoggedIn => ConfigData.Instance.HasLoggedIn;

        /// <inheritdoc />
        public bool IsUserInstaller => ConfigData.Instance.IsUserInstaller;

        /// <inheritdoc />
        public string UserId => ConfigData.Instance.CloudUsername;
    }
}
