/*
 * Produces a name for a new variable through UniqueNameValidator, falling back to a fixed literal
 * when the validator returns nothing.
 */
using EltaNor.Common;
using EltaNor.Panes.Resources;

namespace EltaNor.Panes.UtilityPane 
{
	internal static class VariablesUtils
    {

		#region Static Methods (1)

		/// <summary>
		/// Gets a valid variable name
		/// </summary>
		/// <returns>A valid variable name</returns>
		public static string GetNewVariableName()
		{
			int uniqueID;
			string name = UniqueNameValidator.MakeValid(
                Strings.Name_NewVariable, UniqueNameType.Variables, out uniqueID);

			// The uniqueID output is not used. A null or empty result falls back to the literal
			// name.
			if (string.IsNullOrEmpty(name))
			{
                name = "NewVariable";
			}

			return name;
		}

		#endregion Static Methods

    }
}
