// Stand-in for the MPCASMLLib COM interop (PC2MLClass, which builds a parent-child dimension's levels
// tables in the relational database through OLE DB): the members the suite calls. The COM server is not
// here, so the conversion fails as an unregistered COM class does.
using System.Runtime.InteropServices;

namespace MPCASMLLib
{
	public class PC2MLClass
	{
		private string _initString;

		public void OpenFromInitString(string initString)
		{
			_initString = initString;
		}

		public void PC2ML(string tableName)
		{
			throw new COMException("The PC2ML COM server is not registered; table [" + tableName + "] was not converted.", unchecked((int)0x80040154));
		}
	}
}
