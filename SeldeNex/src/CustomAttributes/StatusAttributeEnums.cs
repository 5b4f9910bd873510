namespace SeldeNex.CustomAttributes
{
    /// <summary>
    /// Log level of a status value; LEVEL1 is the most important.
    /// </summary>
    public enum LogLevels
    {
        LEVEL1 = 1,
        LEVEL2,
        LEVEL3,
        LEVEL4,
        LEVEL5
    }

    /// <summary>
    /// Which status view shows a value.
    /// </summary>
    public enum Visibilities
    {
        NONE,
        SIMPLE,
        DETAILED
    }

    /// <summary>
    /// Who may see a value.
    /// </summary>
    public enum Roles
    {
        USER,
        SYSTEM_ADMIN
    }
}
