/*
 * A dimension whose AddHierarchy replaces any existing hierarchy instead of appending to the list.
 * FromHierarchy wraps an imaginary copy of a given hierarchy in a new dimension with a GUID-based
 * name. Clone copies each hierarchy and points every copy at the new dimension.
 */
using System;

namespace EvroLix.SpreadsheetDialogs.Sparklines.Model.DataspaceFillInfo
{
    public class ImaginaryDimension : Dimension
    {
        public static Dimension FromHierarchy(Hierarchy hierarchy)
        {
            // The GUID suffix gives each call a distinct name: "ImDimension_" followed by the
            // 36-character GUID text.
            string uniqueName = "ImDimension_" + Guid.NewGuid().ToString();
            ImaginaryDimension imaginaryDimension = new ImaginaryDimension(uniqueName);
            Hierarchy imaginaryHierarchy = ImaginaryHierarchy.FromHierarchy(hierarchy);
            imaginaryDimension.AddHierarchy(imaginaryHierarchy);
            return imaginaryDimension;
        }

        public ImaginaryDimension()
            : base(string.Empty)
        {
        }

        public ImaginaryDimension(string uniqeName)
            : base(uniqeName)
        {
        }

        public override void AddHierarchy(Hierarchy hierarchy)
        {
            m_hierarchies.Clear();
            base.AddHierarchy(hierarchy);
        }

        internal override Dimension Clone()
        {
            ImaginaryDimension result = new ImaginaryDimension(m_uniqueName);
            foreach (Hierarchy h in m_hierarchies)
            {
                Hierarchy clonedHierarchy = h.Clone();
                // Points the copy at result, so the copy belongs to the new dimension and not the
                // source one.
                clonedHierarchy.Dimension = result;
                result.m_hierarchies.Add(clonedHierarchy);
            }

            return result;
        }
    }
}
