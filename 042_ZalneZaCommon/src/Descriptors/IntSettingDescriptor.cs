namespace ZalneZa.Common.Descriptors
{
    /// <summary>
    /// Describes an integer setting: its key and the bounds its value must lie in.
    /// </summary>
    public class IntSettingDescriptor : ISettingDescriptor
    {
        public IntSettingDescriptor(string name, int minimum, int maximum)
        {
            Name = name;
            Minimum = minimum;
            Maximum = maximum;
        }

        public string Name { get; private set; }

        public int Minimum { get; private set; }

        public int Maximum { get; private set; }
    }
}
