using System;

namespace ZalneZa.Common.Annotations
{
    /// <summary>
    /// Names the dictionary (the group of display texts) an enumeration belongs to.
    /// </summary>
    [AttributeUsage(AttributeTargets.Enum)]
    public sealed class DictionaryAttribute : Attribute
    {
        public DictionaryAttribute(string name)
        {
            Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// Display text of an enumeration value and the dictionary group it is listed under.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class DescriptionAttribute : Attribute
    {
        public DescriptionAttribute(string text, string group)
        {
            Text = text;
            Group = group;
        }

        public string Text { get; private set; }

        public string Group { get; private set; }
    }

    /// <summary>
    /// Marks an enumeration value that is offered as an item in captions and pick lists.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class CaptionItemAttribute : Attribute
    {
    }
}
