using System;
using System.Runtime.Serialization;

namespace EvroLix.Forms.Colors
{
    /// <summary>
    /// One stop of a gradient: a colour at a position between 0 and 1. Stops sort by position.
    /// </summary>
    [Serializable]
    [DataContract]
    public class GradientColor : IComparable<GradientColor>
    {
        [DataMember(Name = "Color")]
        public ColorIndex ColorIndex { get; set; }

        [DataMember(Name = "Position")]
        public float Position { get; set; }

        public GradientColor(ColorIndex colorIndex, float position)
        {
            ColorIndex = colorIndex;
            Position = position;
        }

        public int CompareTo(GradientColor other)
        {
            return other == null ? 1 : Position.CompareTo(other.Position);
        }
    }
}
