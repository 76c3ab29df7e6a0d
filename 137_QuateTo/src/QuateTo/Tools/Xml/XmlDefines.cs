/*
 * Holds the name of the attribute that carries a document's version.
 */
using System;
namespace QuateTo.Tools.Xml
{
	internal class XmlDefines
	{
		public XmlDefines()
		{
		}

		public static string VersionAttribute = "Version";
	}
}
