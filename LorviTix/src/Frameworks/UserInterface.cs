namespace LorviTix.Frameworks.UserInterface
{
    /// <summary>
    /// Tabs of the main screen by their index.
    /// </summary>
    public enum UIIndex
    {
        Status = 0
    }
}
