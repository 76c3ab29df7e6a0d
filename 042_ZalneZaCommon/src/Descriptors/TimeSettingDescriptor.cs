using System;

namespace ZalneZa.Common.Descriptors
{
    /// <summary>
    /// Describes a time setting: its key and the bounds its value must lie in.
    /// </summary>
    public class TimeSettingDescriptor : ISettingDescriptor
    {
        public TimeSettingDescriptor(string name, TimeSpan minimum, TimeSpan maximum)
        {
            Name = name;
            Minimum = minimum;
            Maximum = maximum;
        }

        /// <summary>
        /// Bounds given in seconds.
        /// </summary>
        public TimeSettingDescriptor(string name, int minimumSeconds, int maximumSeconds)
            : this(name, TimeSpan.FromSeconds(minimumSeconds), TimeSpan.FromSeconds(maximumSeconds))
        {
        }

        public string Name { get; private set; }

        public TimeSpan Minimum { get; private set; }

        public TimeSpan Maximum { get; private set; }
    }
}
