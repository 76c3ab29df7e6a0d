/*
 * Holds the assembly path and class name of a custom log sink and writes or reads them as a
 * CustomSink XML element. The properties validate values assigned through them. Load writes the
 * fields directly, so values read from XML skip those checks, and only the path is tested for
 * being blank.
 */
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Xml;
using ZalneZa.Repository.Resources;
using System;

namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>
	/// Defines the details of a custom sink utilized to capture and persist log entries.
	/// </summary>
	public class CustomSink
	{
		private String _assemblyPath;
		private String _assemblyClassName;

		internal CustomSink()
		{
		}

		/// <summary>
		/// Initializes the new instance of the sink configuration.
		/// </summary>
		/// <param name="assemblyPath">The path to the custom sik assembly.</param>
		/// <param name="className">The fully qualified type name of the custom sink class.</param>
		public CustomSink(String assemblyPath, String className)
		{
			AssemblyPath = assemblyPath;
			AssemblyClassName = className;
		}

		/// <summary>
		/// Gets or sets the path to the custom sik assembly.
		/// </summary>
		public String AssemblyPath
		{
			get { return _assemblyPath; }
			set
			{
				// Paths that PathUtils does not accept as valid absolute paths are reported
				// through ConfigurationExceptionThrower.
				if (!PathUtils.IsValidAbsolutePath(value))
				{
					ConfigurationExceptionThrower.InvalidFileOrPathName(GetType());
				}
				_assemblyPath = value;
			}
		}

		/// <summary>
		/// Gets or sets the fully qualified type name of the custom sink class.
		/// </summary>
		public String AssemblyClassName
		{
			get { return _assemblyClassName; }
			set
			{
				// Whitespace-only class names count as empty and are rejected.
				if (StringExtender.IsNullOrEmptyAfterTrim(value))
				{
					throw new ArgumentException(Strings_Exceptions.Exp_ValueIsNullOrEmptyException);
				}

				_assemblyClassName = value;
			}
		}

		internal CustomSink DeepCopy()
		{
			// Copies through the public constructor, so both values pass through the property
			// checks again.
			return new CustomSink(_assemblyPath, _assemblyClassName);
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("CustomSink");
			builder.AddElement("AssemblyPath", _assemblyPath);
			builder.AddElement("AssemblyClassName", _assemblyClassName);
			builder.EndElement();
		}

		internal Boolean Load(XmlLoader loader)
		{
			// Returns false without reading anything when no CustomSink element can be selected.
			if (!loader.SelectElement("CustomSink")) return false;

			loader.ReadElement("AssemblyPath", out _assemblyPath);
			loader.ReadElement("AssemblyClassName", out _assemblyClassName);

			loader.UnselectElement();

			// Success depends only on a non-blank path; a missing class name still counts as
			// loaded.
			return !StringExtender.IsNullOrEmptyAfterTrim(_assemblyPath);
		}

		internal Boolean Refresh(XmlLoader loader)
		{
			return Load(loader);
		}
	}
}
