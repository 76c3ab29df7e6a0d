/*
 * Names the kinds of shared string, such as report, folder, book and schedule names, each marked
 * with a GUID.
 */
using System;
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The different Shared String types
	/// </summary>	
	public enum EProjectSharedStringType
	{
		[EnumMetaIdentification("D995FD01-757F-44B4-AD0F-FBA2D973EE55")]
		Unknown,
		[EnumMetaIdentification("B751F37B-A4FD-490A-86FA-12FCC48A65BA")]
		Reportname,
		[EnumMetaIdentification("CE625EFD-D58B-4ADC-A818-18049343F871")]
		Foldername,
		[EnumMetaIdentification("F5E8D3EB-6AC9-4600-A651-5AEB61312F5C")]
		POVname,
		[EnumMetaIdentification("01B8C6F6-AAF9-45DA-B35C-E369EB25D760")]
		VisualFrameworkString,
		[EnumMetaIdentification("EB6E1709-16B9-4799-A84C-6B4B3DE9EAC6")]
		BookFolderName,
		[EnumMetaIdentification("7DCE17A1-BD56-43AB-B633-4D14A3B24AFD")]
		BookName,
		[EnumMetaIdentification("F18D0336-1FBB-4CFA-A29B-CC405ABA9D13")]
		ScheduleName,
		/// <summary>
		/// ObjectDescription is 8, the highest value; Documentation below reuses 0, the value of
		/// Unknown, and has no GUID attribute, so turning the number 0 back into a name cannot tell
		/// the two apart.
		/// </summary>
		[EnumMetaIdentification("7BA2856E-C4EB-4CFE-8483-02060888E2B8")]
		ObjectDescription,
		// The hierarchy builder's (186) name of the plain texts.
		Documentation = Unknown,
	}
}
