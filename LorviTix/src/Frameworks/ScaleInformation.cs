namespace LorviTix.Frameworks
{
    /// <summary>
    /// Size and margins of one view on the main screen, in pixels.
    /// </summary>
    public struct ScaleInformation
    {
        public int Width { get; set; }
        public int Height { get; set; }
        public int MarginLeft { get; set; }
        public int MarginRight { get; set; }
        public int MarginTop { get; set; }
        public int MarginBottom { get; set; }
    }
}
