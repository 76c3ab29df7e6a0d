using System;
using System.Linq;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interiors.Cutting;

namespace EvroLix.Forms.Chart
{
    /// <summary>
    /// How a chart shape is drawn: its fill layers, border and shadow.
    /// </summary>
    [Serializable]
    [DataContract]
    public class ShapeFormat
    {
        public ShapeFormat()
        {
            Fill = new Fill();
            Border = new Border();
            Shadow = new Shadow();
        }

        [DataMember(Name = "Fill")]
        public Fill Fill { get; set; }

        [DataMember(Name = "Border")]
        public Border Border { get; set; }

        [DataMember(Name = "Shadow")]
        public Shadow Shadow { get; set; }

        /// <summary>
        /// A shape whose value lies below the axis crossing is drawn mirrored.
        /// </summary>
        [DataMember(Name = "InvertIfNegative")]
        public bool InvertIfNegative { get; set; }

        /// <summary>
        /// Printers draw no transparency or clipped layers, so a shape with a shadow, a
        /// transparent layer or a cut layer is printed through a bitmap.
        /// </summary>
        public bool MustPrintToBitmap
        {
            get
            {
                return Shadow.Show || Fill.Interiors.Any(i => i.Enabled && (i.HasTransparentColors || !(i.Cutting is UnCut)));
            }
        }
    }
}
