using System;

namespace AlnoLix.Controls
{

	/// <summary>
	/// Enum which specifies the type of a language string.
	/// </summary>
	[Flags()]
	public enum StringType
	{
		/// <summary>
		/// Indicates that no string type is defined
		/// </summary>
		None				= 0x0000,
		/// <summary>
		/// Indicates that the text language string is defined
		/// </summary>
		Text				= 0x0001,
		/// <summary>
		/// Indicates that the report name language string is defined
		/// </summary>
		ReportName			= 0x0002,
		/// <summary>
		/// Indicates that the folder name language string is defined
		/// </summary>
		FolderName			= 0x0004,
		/// <summary>
		/// Indicates that the point of view language string is defined
		/// </summary>
		Pov					= 0x0008,
		/// <summary>
		/// Indicates that the book name language string is defined
		/// </summary>
		BookName			= 0x0010,
		/// <summary>
		/// Indicates that the book folder name language string is defined
		/// </summary>
		BookFolderName		= 0x0020,
		/// <summary>
		/// Indicates that the visualFramework language string is defined
		/// </summary>
		VisualFrameworkString		= 0x0040,
		/// <summary>
		/// Indicates that the schedule name language string is defined
		/// </summary>
		ScheduleName		= 0x0080,
		/// <summary>
		/// Indicates that the object description language string is defined
		/// </summary>
		ObjectDescription	= 0x0100,
		/// <summary>
		/// Indicates that all the string types exist
		/// </summary>
		All					= Text|ReportName|FolderName|Pov|BookName|BookFolderName|VisualFrameworkString|
		                      ScheduleName|ObjectDescription,
		// The hierarchy builder's (186) name of the plain texts.
		Documentation = Text,
	} 
}
