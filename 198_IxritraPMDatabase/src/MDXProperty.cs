/*
 * Describes a named property with a unique name, a dimension label and a value, compared by
 * content rather than identity. Equals and both operators share PropertiesAreTheSame, which
 * MDXPropertyCollection's Equivalent methods use through ==.
 */
using System;

namespace Ixritra.PM.Database
{
	public class MDXProperty
	{

		private string _name;
		private string _uniqueName;
		private object _value;
        private string _dimension;

		#region Properties

		public string Name
		{
			get
			{
				return _name;
			}
			set
			{
				_name = value;
			}
		}

		public string UniqueName
		{
			get
			{
				return _uniqueName;
			}
			set
			{
				_uniqueName = value;
			}
		}

        public string Dimension
		{
			get
			{
				return _dimension;
			}
			set
			{
				_dimension = value;
			}
		}

		public object Value
		{
			get
			{
				return _value;
			}
			set
			{
				_value = value;
			}
		}
		#endregion

        #region Overloads

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        public override bool Equals(object obj)
        {
            return MDXProperty.PropertiesAreTheSame(this, (MDXProperty)obj);
        }

        /// <summary>
        /// PropertiesAreTheSame tests nulls with ReferenceEquals, so comparing against null here
        /// does not recurse into this operator.
        /// </summary>
        public static bool operator == (MDXProperty p1, MDXProperty p2)
        {
            return MDXProperty.PropertiesAreTheSame(p1, p2);
        }

        public static bool operator !=(MDXProperty p1, MDXProperty p2)
        {
            return !MDXProperty.PropertiesAreTheSame(p1, p2);
        }
        #endregion
        #region Private

        /// <summary>
        /// Two nulls are equal, and one null is not. Name and UniqueName must both be null or match
        /// ignoring case under the invariant culture, and Dimension is not compared. Values must
        /// both be null or have ToString results that match ignoring case, so the int 5 and the
        /// string "5" are equal, as are "Abc" and "ABC".
        /// </summary>
        private static bool PropertiesAreTheSame(MDXProperty p1, MDXProperty p2)
        {
            if (Object.ReferenceEquals(p1, null) && Object.ReferenceEquals(p2, null))
            {
                return true;
            }

            if (Object.ReferenceEquals(p1, null) || Object.ReferenceEquals(p2, null))
            {
                return false;
            }

            if (p1.Name == null && p2.Name != null ||
                p1.Name != null && p2.Name == null )
            {
                return false;
            }

            if (p1.Name != null && p2.Name != null &&
                string.Compare(p1.Name, p2.Name, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                return false;
            }

            if (p1.UniqueName == null && p2.UniqueName != null ||
                p1.UniqueName != null && p2.UniqueName == null )
            {
                return false;
            }

            if (p1.UniqueName != null && p2.UniqueName != null &&
                string.Compare(p1.UniqueName, p2.UniqueName, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                return false;
            }

            if (p1.Value == null && p2.Value != null ||
                p1.Value != null && p2.Value == null )
            {
                return false;
            }

            // Both values null ends the comparison as equal, since the names have already matched.
            if (p1.Value == null && p2.Value == null)
            {
                return true;
            }

            // Only the text forms are compared, so values of different types can count as equal.
            string p1v = p1.Value.ToString();
            string p2v = p2.Value.ToString();
                
            if (string.Compare(p1v, p2v, StringComparison.InvariantCultureIgnoreCase) != 0)
            {
                return false;
            }
            return true;
        }
        #endregion
    }
}
