using System;
using EltaNor.Forms;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;

namespace EltaNor.Convertor
{
	/// <summary>
	///  The convertor provides functionality for promoting older EltaNor
	/// data to the current version.
	/// </summary>
	public abstract class Convertor : ZalneZa.Common.EasyDispose
	{
		#region Phases

		/// <summary>
		///  Returns the number of conversion phases performed during the conversion initialization processing.
		/// </summary>
		public abstract int InitializationPhases { get; }

		/// <summary>
		///  Returns the number of conversion phases to perform project conversion.
		/// </summary>
		public abstract int ConvertProjectPhases { get; }
		/// <summary>
		///  Returns the number of conversion phases to perform catalog conversion.
		/// </summary>
		public abstract int ConvertCatalogPhases { get; }

		#endregion

		#region Core Implementation

		public abstract ConversionResult Convert();

		/// <summary>
		///  The major version of projects that the convertor can upgrade.
		/// </summary>
		protected abstract string ConvertorMajorVersion { get; }

		protected abstract ConvertorVersion CanConvert(IProject project);
		protected abstract ConvertorVersion CanConvert(IReportCatalog catalog);

		protected abstract bool Convert(IProject project);
		protected abstract bool Convert(IReportCatalog catalog);

		#endregion
		#region Query Functions

		/// <summary>
		/// Determine if the clipboard provided can be converted.
		/// </summary>
		public bool CanConvert()
		{
			bool result = true;

			if (context.Projects != null)
			{
				foreach (ProjectConversionInfo projectInfo in this.context.Projects)
				{
					// A project only fails on version when it is marked for conversion. Its
					// catalogs are still checked either way.
					if (projectInfo.ConvertProject && CanConvert(projectInfo.Project) !=
						ConvertorVersion.Convertable)
					{
						context.Context.MessageStack.Add(EltaNor.Convertor.Resources.Strings.Error_IncorrectProjectVersion,
							projectInfo.Project.UniqueName, ConvertorMajorVersion);
						// Keeps looping after a failure so every version error is logged, not just
						// the first.
						result = false;
					}
					foreach (IReportCatalog catalog in projectInfo.ReportCatalogs)
					{
						// Only scan 1 iteration of versioning. If in-catalog versioning
						// is encountered, ignore.
						if (CanConvert(catalog) != ConvertorVersion.Convertable)
						{
							this.context.Context.MessageStack.Add(EltaNor.Convertor.Resources.Strings.Error_IncorrectCatalogVersion,
							catalog.UniqueName, projectInfo.Project.UniqueName, this.ConvertorMajorVersion);
							result = false;
						}
					}
				}
			}
			else
			{
				// With no project list, the result rests only on the derived class's check of a
				// null project, so overrides must accept null.
				result = (CanConvert((IProject)null) == ConvertorVersion.Convertable);
			}

			return result;
		}

		#endregion
		#region Convertor operations

		/// <summary>
		/// Perform an custom upgrade actions required prior to conversion.
		/// </summary>
		/// <param name="connection">A connection object for the repositoyr.</param>
		/// <param name="messages">A mwssage collector.</param>
		public virtual bool BeforeConversion(ICOSConnection connection,
			IApplicationMessages messages)
		{
			return true;
		}


		#endregion

		#region Message Emitter

		public event EventHandler<ConvertorMessageEventArgs> Message;

		#endregion
		#region Protected members

		/// <summary>
		/// The message args object is made once here and reused by every EmitMessage call.
		/// </summary>
		protected Convertor(ConversionContext _context, ProgressWindow _progress)
		{
			this.progress = _progress;
			this.context = _context;
			this.message = new ConvertorMessageEventArgs();
		}

		protected ProgressWindow progress;
		protected ConversionContext context;


		#region  Message Emitter
		/// <summary>
		/// One shared args object is reused for each message, so a listener must copy any field it
		/// wants to keep after the handler returns.
		/// </summary>
		protected void EmitMessage(ConvertorMessageLevel level, string text)
		{
			// Skips building the message text when no listener is attached.
			if (Message != null)
			{
				message.Level = level;
				message.Message = text;
				this.Message(this, message);
			}
		}
		protected void EmitMessage(ConvertorMessageLevel level, string format, params object[] pars)
		{
			if (Message != null)
			{
				message.Level = level;
				message.Message = string.Format(format, pars);
				this.Message(this, message);
			}
		}
		/// <summary>
		/// Only this overload sets Time. The other overloads leave whatever value the previous
		/// message set.
		/// </summary>
		protected void EmitMessage(ConvertorMessageLevel level, string format, TimeSpan time,
			params object[] pars)
		{
			if (Message != null)
			{
				message.Level = level;
				message.Message = string.Format(format, pars);
				message.Time = time;
				this.Message(this, message);
			}
		}

		/// <summary>
		/// Raises a caller-built args object as given, leaving the shared message object untouched.
		/// </summary>
		protected void DoEmitMessage(ConvertorMessageEventArgs e)
		{
			if (Message != null)
			{
				Message(this, e);
			}
		}

		#endregion

		#endregion
		#region Private members

		private ConvertorMessageEventArgs message;


		#endregion

	}
}
