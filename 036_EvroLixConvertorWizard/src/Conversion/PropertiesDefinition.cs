using System;
using System.Linq;
using System.Text;

namespace EvroLix.ConvertorWizard.Conversion
{
	/// <summary>
	/// Definition which group of properties of POV will be enabled when printing. There are rules in place that exactly one or more groups must be enabled.
	/// </summary>
	[Serializable]
	public class PropertiesDefinition
	{
		#region Members

		bool[] definitions;
		#endregion

		/// <summary>
		/// Gets whether property is enabled or disabled to print.
		/// </summary>
		/// <param name="property">The one property of the Property enumeration.</param>
		/// <returns>True if enabled.</returns>
		public bool this[int property]
		{
			get
			{
				// An index outside the stored array reads as disabled and does not throw, so a
				// short list saved earlier reads its missing groups as false.
				if ((property < 0) || (property >= definitions.Length))
					return false;

				return definitions[property];
			}
		}

		/// <summary>
		/// Gets wheter any property is set to the specified value or not.
		/// </summary>
		/// <param name="value">The value to search.</param>
		/// <returns>True if found at least one such property.</returns>
		public bool IsAny(bool value)
		{
			// Reading this before XmlValue has been assigned throws, because definitions starts
			// out null.
			return definitions.Any(prop => prop == value);
		}

		/// <summary>
		/// Returns whole print properties definitions as xml string.
		/// </summary>
		public string XmlValue
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				bool isFirst = true;
				// This writes the values separated by commas in bool.ToString form. Example:
				// {true,false} gives "True,False", which bool.Parse in the setter reads back.
				foreach (bool property in definitions)
				{
					if (isFirst)
						isFirst = false;
					else
						sb.Append(",");

					sb.Append(property);
				}

				return sb.ToString();
			}
			set
			{
				// Any entry that is not a boolean makes bool.Parse throw. The array is always
				// replaced, never merged, and its length follows the number of entries.
				string[] properties = value.Split(new char[] { ',' });

				if ((properties != null) && (properties.Length > 0))
				{
					int i = 0;
					definitions = new bool[properties.Length];
					foreach (string property in properties)
						definitions[i++] = bool.Parse(property);
				}
			}
		}
	}
}
