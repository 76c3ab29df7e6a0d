using System;
using System.Collections.Generic;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.Forms;
using QuateTo.Controls;
using QuateTo.Controls.Forms;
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
		Version101
	}

	/// <summary>
	/// The convertors, in the order they run.
	/// </summary>
	public enum ConvertorType
	{
		Convertor51,
		Convertor52,
		Convertor101
	}

	/// <summary>
	/// How a project or catalog version stands against a convertor.
	/// </summary>
	public enum ConvertorVersion
	{
		Convertable,
		Old,
		New
	}

	public enum ConversionResult
	{
		Success,
		PartialSuccess,
		Error,
		ReportedError,
		Cancel,
		WrongVersion
	}

	public enum ConvertorMessageLevel
	{
		Info,
		StartPhase,
		EndPhase,
		EndPhaseTime,
		Warning,
		Error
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
