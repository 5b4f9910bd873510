using System;

namespace SeldeNex.Enums
{
    /// <summary>
    /// Label of an enum member, beside the System.ComponentModel one.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string description)
        {
            Description = description;
        }

        public string Description { get; }
    }
}
