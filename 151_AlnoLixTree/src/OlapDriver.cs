using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different ways available to connect to the cube.
	/// </summary>	
	public enum OlapDriver
	{
		/// <summary>
		/// No identification attributes, so the numeric values alone identify members; ODBO is zero
		/// and the default.
		/// </summary>
		ODBO,
		XMLA,
		MSAS,
	}
}
