/*
 * Immutable XML writer options: encoding, indentation and declaration omission. Every constructor
 * chains to the full one, which replaces a null encoding with UTF-16 (Encoding.Unicode) and null
 * indent characters with a tab.
 */
using System.Diagnostics;
using System.Text;

namespace ZalneZa.Common.Xml
{
	[DebuggerDisplay("{DebuggerDisplay,nq}")]
	public sealed class XmlSettings
	{
		#region .ctor
		public XmlSettings()
			: this(false, "\t", false)
		{
		}

		public XmlSettings(bool indent, string indentChars, bool omitXmlDeclaration)
			: this(Encoding.Unicode, indent, indentChars, omitXmlDeclaration)
		{
		}

		public XmlSettings(Encoding encoding, bool indent, string indentChars, bool omitXmlDeclaration)
		{
			Encoding = encoding ?? Encoding.Unicode;
			Indent = indent;
			IndentChars = indentChars ?? "\t";
			OmitXmlDeclaration = omitXmlDeclaration;
		}
		#endregion

		public Encoding Encoding { get; private set; }
		public bool Indent { get; private set; }
		public string IndentChars { get; private set; }
		public bool OmitXmlDeclaration { get; private set; }

		/// <summary>
		/// Mirrors the parameterless constructor's values as constants for callers needing defaults
		/// without an instance.
		/// </summary>
		public static class Default
		{
			public static readonly Encoding Encoding = Encoding.Unicode;
			public const bool Indent = false;
			public const bool OmitXmlDeclaration = false;
			public const string IndentChars = "\t";
		}

		string DebuggerDisplay
		{
			get
			{
				// With Indent false this part is empty, so the defaults display as "Indent =
				// False, OmitXmlDeclaration = False, Encoding = utf-16".
				var indentChars = Indent ? $" (Chars = '{IndentChars})" : string.Empty;
				return $"Indent = {Indent}{indentChars}, OmitXmlDeclaration = {OmitXmlDeclaration}, Encoding = {Encoding.WebName}";
			}
		}
	}
}
