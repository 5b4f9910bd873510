namespace ObviVex.App.Framework
{
    /// <summary>
    /// Commands the app sends to the device through the cloud.
    /// </summary>
    public enum ServerCommand
    {
        ApplyInstallerSettingCommand
    }
}
