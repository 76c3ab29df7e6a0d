using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms;
using QuateTo.Controls;
using EltaNor.Convertor.Resources;
using QuateTo.Tools.Authentication;

namespace EltaNor.Convertor
{
	/// <summary>
	/// The source version the wizard converts from; None when a target store is chosen.
	/// </summary>
	public enum SourceVersion
	{
		None = 0,
		Version4,
		Version51,
		Version52,
		Version10,
		Version101,

		// The names 036's 5.x convertor gives the old sources, from another version of this enum.
		IS4 = Version4,
		IS5 = Version51
	}

	/// <summary>
	/// The convertors, in the order they run.
	/// </summary>
	public enum ConvertorType
	{
		Convertor51,
		Convertor52,
		Convertor101,

		// The names 036's wizard asks for them by, from another version of this enum.
		ConvertorFrom51 = Convertor51,
		ConvertorFrom52 = Convertor52,
		ConvertorFrom10 = Convertor101
	}

	/// <summary>
	/// How a project or catalog version stands against a convertor.
	/// </summary>
	public enum ConvertorVersion
	{
		Convertable,
		Old,
		New,
		// Neither this convertor's nor another's: the convertor hands everything to its external tool (036's Convertor51).
		DoesNotMatch,

		// The names 036's convertors give these states, from another version of this enum.
		OK = Convertable,
		NeedsUpdate = Convertable,
		TooOld = Old,
		Unsupported = Old,
		TooNew = New,
		Ok = New
	}

	public enum ConversionResult
	{
		Success,
		PartialSuccess,
		Error,
		ReportedError,
		Cancel,
		WrongVersion,
		// The external tool found no project of the old format to convert (036's Convertor51).
		OkButNoPojectFound,

		// The names 036's convertors give success, from another version of this enum.
		OK = Success,
		Ok = Success
	}

	public enum ConvertorMessageLevel
	{
		Info,
		StartPhase,
		EndPhase,
		EndPhaseTime,
		Warning,
		Error,

		// The further levels 036's convertors report at; the protocol shows them as plain lines.
		Information,
		InformationExt,
		OkExt,
		Output,
		Debug
	}

	/// <summary>
	/// Raised by the conversion page to have the host create the convertor of context.RequestedConvertor.
	/// </summary>
	public class CreateConvertorEventArgs : EventArgs
	{
		private readonly ProgressWindow progress;

		public CreateConvertorEventArgs(ProgressWindow _progress)
		{
			progress = _progress;
		}

		public ProgressWindow Progress
		{
			get { return progress; }
		}

		public Convertor Convertor { get; set; }
	}

	/// <summary>
	/// What the wizard pages hand on to each other and to the convertors.
	/// </summary>
	public class ConversionContext
	{
		private readonly IApplicationContext context;
		private readonly WizardForm wizard;
		private ICOSConnection cos;
		private ICOSConnection checkedCos;

		public ConversionContext(IApplicationContext _context, WizardForm _wizard)
		{
			context = _context;
			wizard = _wizard;
		}

		public IApplicationContext Context
		{
			get { return context; }
		}

		public WizardForm Wizard
		{
			get { return wizard; }
		}

		public ApplicationType Type
		{
			get { return context.ApplicationInfo.Type; }
		}

		public string WizardCaption
		{
			get { return Strings.Wizard_Caption; }
		}

		public SourceVersion Version { get; set; }

		public ConvertorType RequestedConvertor { get; set; }

		public int LangCultureID { get; set; }

		public int PreferedLangCultureID { get; set; }

		public string PreferedCosName { get; set; }

		public string PreferedUserName { get; set; }

		public ICOSConnection COS
		{
			get { return cos; }
			set { cos = value; }
		}

		/// <summary>
		/// Whether COS has changed since this was last read.
		/// </summary>
		public bool HasConnectionChanged
		{
			get
			{
				bool changed = cos != checkedCos;
				checkedCos = cos;
				return changed;
			}
		}

		public AuthenticationCredentials LoginInfo { get; set; }

		public List<ProjectConversionInfo> Projects { get; set; }

		/// <summary>
		/// Set when the COS page made the user a supreme administrator, who must leave the role again.
		/// </summary>
		public bool UserAddedToSupremeAdmin { get; set; }

		/// <summary>
		/// Reads the wizard's options from the program's command line.
		/// </summary>
		public bool ParseCommandLine()
		{
			return ParseCommandLine(Environment.CommandLine);
		}

		/// <summary>
		/// Reads the options -lang:LCID, -cos:name, -user:name and -version:4|5.1|5.2|10|10.1 that follow the program
		/// path; an unknown option, a missing value, a language that is no number or an unknown source version shows
		/// the command line help and answers false.
		/// </summary>
		public bool ParseCommandLine(string commandLine)
		{
			Dictionary<string, bool> allowed = new Dictionary<string, bool> { { "lang", true }, { "cos", true }, { "user", true }, { "version", true } };
			Dictionary<string, string> options;
			bool ok = CommandLineParser.Parse(commandLine, allowed, out options);
			if (ok && options != null)
			{
				string value;
				int lcid;
				if (options.TryGetValue("lang", out value))
				{
					ok = int.TryParse(value, out lcid);
					PreferedLangCultureID = lcid;
				}
				if (options.TryGetValue("cos", out value))
					PreferedCosName = value;
				if (options.TryGetValue("user", out value))
					PreferedUserName = value;
				if (ok && options.TryGetValue("version", out value))
				{
					SourceVersion version;
					ok = sourceVersions.TryGetValue(value, out version);
					Version = version;
				}
			}
			if (!ok)
				context.Messages.Error(Strings.Error_CommandLineHelp);
			return ok;
		}

		private static readonly Dictionary<string, SourceVersion> sourceVersions = new Dictionary<string, SourceVersion>
		{
			{ "4", SourceVersion.Version4 }, { "5.1", SourceVersion.Version51 }, { "5.2", SourceVersion.Version52 },
			{ "10", SourceVersion.Version10 }, { "10.1", SourceVersion.Version101 }
		};

		/// <summary>
		/// Takes the supreme administrator role back from the user the COS page gave it to.
		/// </summary>
		public void UnassignSupremeAdministrator()
		{
			if (UserAddedToSupremeAdmin && cos != null && LoginInfo != null)
				COSPermitionManagement.UnassignSupremeAdministrator(cos, LoginInfo.UserName, LoginInfo.Password);
			UserAddedToSupremeAdmin = false;
		}
	}
}
