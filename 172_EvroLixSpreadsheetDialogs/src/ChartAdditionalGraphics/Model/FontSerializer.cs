/*
 * Converts a Font to a Base64 string of its BinaryFormatter form and back, so a font can be stored
 * as text. A null font becomes an empty string, and an empty string reads back as null, so the two
 * methods round-trip a missing font.
 */
using System;
using System.IO;
using System.Drawing;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace EvroLix.SpreadsheetDialogs.ChartAdditionalGraphics.Model
{
	class FontSerializer
	{
		public static string FontToString(Font font)
		{
			if (font != null)
			{
				BinaryFormatter binFormat = new BinaryFormatter();
				using(MemoryStream ms = new MemoryStream())
				{
					binFormat.Serialize(ms, font);
					return Convert.ToBase64String(ms.ToArray());
				}
			}

			return string.Empty;
		}

		public static Font StringToFont(string fontDefinition)
		{
			if (fontDefinition != string.Empty)			
			{
				using (MemoryStream ms = new MemoryStream(Convert.FromBase64String(fontDefinition)))
				{
					BinaryFormatter binFormat = new BinaryFormatter();
					// The binder limits deserialization to Font, FontStyle and GraphicsUnit and
					// throws SerializationException for any other type named in the stream.
					binFormat.Binder = new FontBinder();
					Object res = binFormat.Deserialize(ms);
					// A stream whose root object is one of the other allowed types, such as a bare
					// FontStyle, yields null here rather than an exception.
					return res as Font;
				}
			}

			return null;
		}

		/// <summary>
		/// Allows only the types a serialized font consists of.
		/// </summary>
		private sealed class FontBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == typeof(Font).FullName)
					return typeof(Font);
				if (typeName == typeof(FontStyle).FullName)
					return typeof(FontStyle);
				if (typeName == typeof(GraphicsUnit).FullName)
					return typeof(GraphicsUnit);

				throw new SerializationException("Unexpected type in font definition: " + typeName);
			}
		}
	}
}
