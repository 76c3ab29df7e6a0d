/*
 * Turns trace calls into detail records (time, category, process and thread, calling file, line,
 * class and method), formats each finished line with a DetailedTraceFormatter, and hands the
 * result to whichever console, file and memory writers are attached. Write calls add message
 * fragments to one pending record, and a WriteLine completes it: the line is formatted and sent to
 * each writer, and lines in the Exception, Error or Warning categories also go to the Application
 * event log, under an impersonated account when AdminUser is set. GetSettings and SetSettings turn
 * the options, trace level and category lists into XML and back, while SaveSettings and
 * LoadSettings keep that XML in isolated storage and raise the SaveAllSettings and LoadAllSettings
 * events. Property setters save whenever a value actually changes. Failures inside the tracing
 * code go to OutputInternalException, which reports them to the event log, the debugger and,
 * optionally, a dialog.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Xml;
using System.Xml.XPath;
using System.Threading;
using System.IO.IsolatedStorage;

namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// The DetailedTraceListener class makes it easy to perform tracing as well as writing detailed data out.  It uses a simple
	/// string format.  Be aware that this class
	/// was named after the derived TraceListener class and can't be changed without making a breaking change.
	/// </summary>
	public class DetailedTraceListener : TraceListener
	{
		/// <summary>
		/// Returned by GetFileName when there is no stack frame or the frame carries no source
		/// path.
		/// </summary>
		private const string UnknownFileName = "File?";
		/// <summary>
		/// Name of the isolated-storage file that SaveSettings overwrites and LoadSettings reads;
		/// both use the same store scope, so they see the same file.
		/// </summary>
		private const string TraceSettingsFilename = "DetailedTraceSettings.xml";
		// Know Element names
		private const string SettingsRootElementName = "DetailTraceSettings";
		/// <summary>
		/// GetSettings nests these sections under the root element, but SetSettings finds each
		/// section with a "//" search. A section is therefore found at any depth, and the first
		/// match wins.
		/// </summary>
		private const string CategoriesSectionElementName = "Categories";
		private const string OutputOptionsSectionElementName = "OutputOptions";
		private const string DisplayDialogsElementName = "DisplayDialogs";
		private const string AutoFlushElementName = "AutoFlush";
		private const string LevelElementName = "Level";
		private const string CategoryElementName = "Category";
		private const string KnownCategoriesElementName = "KnownCategories";
		private const string IgnoredCategoriesElementName = "IgnoredCategories";
		private const string WriteDateElementName = "WriteDate";
		private const string WriteTimeElementName = "WriteTime";
		private const string WriteCategoryElementName = "WriteCategory";
		private const string WriteThreadIDElementName = "WriteThreadID";
		private const string WriteProcessIDElementName = "WriteProcessID";
        private const string WriteFileNameElementName = "WriteFileName";
		private const string WriteLineNumberElementName = "WriteLineNumber";        
		private const string WriteClassNamespaceElementName = "WriteClassNamespace";
		private const string WriteClassElementName = "WriteClass";
		private const string WriteMethodElementName = "WriteMethod";
		/// <summary>
		/// Names handed to StackTracer so that GetNonSystemStackFrame returns the first frame not
		/// matching them. The reported caller is then the code that called Trace or Debug, not this
		/// listener or the framework's dispatch.
		/// </summary>
		private static string[] s_tracingRelatedNamespaces = {
																  "System.Diagnostics.Trace",
																  "System.Diagnostics.Debug",
																  "Ixritra.PM.Diagnostics.DetailedTraceListener",
																  "Ixritra.PM.Diagnostics.TraceFormat"
															  };

		/// <summary>
		/// Credentials used only when AdminUser is non-empty, to impersonate an account around
		/// event-log writes. If impersonation throws, the write goes ahead under the current
		/// identity.
		/// </summary>
		private string _adminDomain;
		private string _adminUser;
		private string _adminPassword;

		/// <summary>
		/// While set, ShouldWrite returns false, so no writer receives output.
		/// </summary>
		private bool _closed;
		
		// Options
		private bool _shouldWriteDate = true;
		/// <summary>
		/// Each Write flag decides whether GetDetailedTraceData fills the matching field of the
		/// record. They default to true and can be replaced by loaded settings.
		/// </summary>
		private bool _shouldWriteTime = true;
		private bool _shouldWriteCategory = true;
		private bool _shouldWriteThreadID = true;
		private bool _shouldWriteProcessID = true;
        private bool _shouldWriteFileName = true;
		private bool _shouldWriteLineNumber = true;
		private bool _shouldWriteClass = true;
		private bool _shouldWriteMethod = true;
		/// <summary>
		/// When false, the class name is cut to the text after its last dot before it is stored.
		/// </summary>
		private bool _writeFullClassNamespace = true;
		/// <summary>
		/// Used as a set: only the keys matter, and every value is null. ShouldWrite adds each new
		/// non-empty category it sees and saves the settings.
		/// </summary>
		private Hashtable _knownCategories = new Hashtable();
		/// <summary>
		/// A category listed here is kept from the writers. Exception, Error and Warning lines
		/// still reach the event log, because Output checks those categories separately from
		/// ShouldWrite.
		/// </summary>
		private Hashtable _ignoredCategories = new Hashtable();
		/// <summary>
		/// Gates both writing the settings file in SaveSettings and reading it in LoadSettings. Any
		/// save or load failure clears it, so later changes stop touching storage.
		/// </summary>
		private bool _autoSaveSettings = true;
		/// <summary>
		/// Set for the whole of LoadSettings, so the property setters that SetSettings calls don't
		/// write back the file that is still being read.
		/// </summary>
		private bool _ignoreSaveSettings = false;
		/// <summary>
		/// When set, SaveSettings and LoadSettings return at once and raise neither of their
		/// events.
		/// </summary>
		private bool _haltSettingSavingAndLoading = false;
		/// <summary>
		/// Read by Fail and OutputInternalException before they show a message box. Save and load
		/// failures clear it briefly so those reports appear without a dialog.
		/// </summary>
		private bool _displayDialogs = true;
		
		/// <summary>
		/// The line being built: created by the first fragment after a completed line, extended by
		/// each Write, and set back to null by Output once a line ends. Its date, time and caller
		/// therefore come from the first fragment of the line.
		/// </summary>
		private DetailedTraceData        _detailedTraceData;
		/// <summary>
		/// Used without a null check when a line completes, so it must be assigned before any
		/// writer is enabled. Otherwise each completed line throws into OutputInternalException.
		/// </summary>
		private DetailedTraceFormatter   _detailedTraceFormatter;
		/// <summary>
		/// The writer properties keep at most one writer of each kind in this collection. Output,
		/// Flush, Close, GetSettings and SetSettings all walk it.
		/// </summary>
		private DetailedTraceWriterCollection _writers = new DetailedTraceWriterCollection();		
		/// <summary>
		/// Its Level decides whether anything is written and is the level that the settings save
		/// and restore.
		/// </summary>
		private TraceSwitch _traceSwitch;

		private string _applicationName;

		/// <summary>
		/// Set while SetSettings passes settings to the writers, so the SettingsChanged events they
		/// raise don't each start a save.
		/// </summary>
		private bool _ignoreAllWriterSettingsChangedEvents = false;

		/// <summary>
		/// Raised after every SaveSettings and LoadSettings that isn't halted, even when auto-save
		/// is off, so other components can save or load their own settings alongside these.
		/// </summary>
		public event EventHandler SaveAllSettings; 
		public event EventHandler LoadAllSettings; 

		protected virtual void OnSaveAllSettings()
		{
			// The handler is copied to a local first, so a handler removed by another thread
			// between the null check and the call can't cause a null call.
			EventHandler temp = SaveAllSettings;
			if (temp != null)
			{
				temp( this, EventArgs.Empty );
			}
		}

		protected virtual void OnLoadAllSettings()
		{
			// Same local-copy pattern as OnSaveAllSettings.
			EventHandler temp = LoadAllSettings;
			if (temp != null)
			{
				temp( this, EventArgs.Empty );
			}
		}

		/// <summary>
		/// The name is resolved first, then the switch is checked, then global AutoFlush is set and
		/// settings may be loaded. A startup line is then logged and an Information event-log entry
		/// written. No writers are attached yet, so the startup line reaches only the event log.
		/// </summary>
		public				DetailedTraceListener(TraceSwitch traceSwitch, bool saveSettingsAutomatically, bool loadSettingsInitially, string applicationName)
		{			
			if (applicationName == null || applicationName == string.Empty)
			{
				_applicationName = "Unknown Contoso Application";
				
				
				// If the application name is missing or empty, it falls back to the executable's
				// file name, for example "C:\Apps\Tool.exe" gives "Tool". A generic name is kept
				// if that lookup throws ArgumentException.
				try
				{

					// Have the application name default to the executable filename if it is available.
					string executablePath = System.Windows.Forms.Application.ExecutablePath;
					// An executable path ending in this name keeps the generic application name
					// rather than the host executable's name.
					if (!executablePath.EndsWith( "iexplore.exe" ))
					{
						_applicationName = Path.GetFileNameWithoutExtension( System.Windows.Forms.Application.ExecutablePath );
					}
				}
				catch (ArgumentException)
				{
					// Ignore the exception and use the generic name.
				}
			}
			else
			{
				_applicationName = applicationName;
			}

			// A null switch is rejected only after the application name is set, since everything
			// that follows reads the switch's Level.
			if (traceSwitch == null)
			{
				throw new ArgumentNullException("traceSwitch");
			}
			_traceSwitch = traceSwitch;
			_autoSaveSettings = saveSettingsAutomatically;			
			// Make sure AutoFlush is enabled for all traces.  We'll use the associated properties in this class to determine
			// when to write out our buffers and flush them.			
			Trace.AutoFlush = true;			
			// Loading before the startup Output lets the saved level and options apply to the very
			// first line.
			if (loadSettingsInitially)
			{
				LoadSettings();
			}

			string message = _applicationName + " started.";

			// Category "Starting" is not one of the event-log categories, and with no enabled
			// writers ShouldWrite returns false, so this call writes nothing.
			Output( message, "Starting", true );


			// See if the output should be logged into the event log
			Ixritra.PM.Security.ImpersonateUser iu = null;
			try
			{
				if (_adminUser != null && _adminUser.Length > 0)
				{
					try
					{
						iu= new Ixritra.PM.Security.ImpersonateUser(_adminUser, _adminDomain, _adminPassword);
						iu.Impersonate();
					}
					catch (Exception)
					{
						// Unable to impersonate, ignore the error and do not impersonate.
						iu = null;
					}
				}
	
				// The application name is the event source, so entries appear under that name in
				// the Application log.
				EventLog log = new EventLog( "Application", ".", _applicationName );
				EventLogEntryType entryType = EventLogEntryType.Information;
				log.WriteEntry( message, entryType, 0, 0 );
			}
			catch (Exception)
			{
				// Ignore all exceptions
			}
			finally
			{
				if (iu != null)
				{
					iu.Undo();
				}
			}
		}

		/// <summary>
		/// Closing on an explicit dispose closes every writer before the base listener is disposed.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if (disposing)
			{
				Close();
			}

			base.Dispose( disposing );
		}
	

		public string AdminDomain
		{
			get 
			{
				return _adminDomain;
			}
			set 
			{
				_adminDomain = value;
			}
		}

		public string AdminUser
		{
			get 
			{
				return _adminUser;
			}
			set 
			{
				_adminUser = value;
			}
		}

		public string AdminPassword
		{
			get 
			{
				return _adminPassword;
			}
			set 
			{
				_adminPassword = value;
			}
		}

		/// <summary>
		/// Also serves as the event-log source name for every entry this listener writes.
		/// </summary>
		public string ApplicationName
		{
			get
			{
				lock(this)
				{
					return _applicationName;
				}
			}
			set
			{
				lock (this)
				{
					if (_applicationName == null)
					{
						throw new ArgumentNullException( "ApplicationName", "The ApplicationName property may not be set to null.");
					}
					if (_applicationName == string.Empty)
					{
						throw new ArgumentException( "The ApplicationName property may not be set to an empty string.", "ApplicationName" );
					}

					_applicationName = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="DetailedTraceConsoleWriter"/> object associated with the <see cref="DetailedTraceListener"/>.
		/// </summary>
		public DetailedTraceConsoleWriter ConsoleWriter
		{
			get
			{
				lock(this)
				{
					foreach (object o in _writers)
					{
						if (o is DetailedTraceConsoleWriter)
						{
							return (DetailedTraceConsoleWriter)o;
						}
					}

					return null;
				}
			}
			// Removes any existing console writer and unhooks its SettingsChanged handler, then
			// adds and hooks the new one. The loop breaks right after Remove, so the modified
			// collection is never enumerated again. LoadSettings then applies saved settings to
			// the new writer. Assigning null only removes.
			set
			{
				lock (this)
				{
					// First remove any that may already exist
					foreach (DetailedTraceWriter o in _writers)
					{
						if (o is DetailedTraceConsoleWriter)
						{
							_writers.Remove( (DetailedTraceConsoleWriter)o );
							o.SettingsChanged -= new EventHandler(WriterSettingsChanged);
							break;
						}
					}
					if (value != null)
					{
						_writers.Add( value );
						value.SettingsChanged += new EventHandler(WriterSettingsChanged);
						LoadSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="DetailedTraceFileWriter"/> object associated with the <see cref="DetailedTraceListener"/>.
		/// </summary>
		public DetailedTraceFileWriter FileWriter
		{
			// Returns the first file writer in the collection, or null.
			get
			{
				lock(this)
				{
					foreach (object o in _writers)
					{
						if (o is DetailedTraceFileWriter)
						{
							return (DetailedTraceFileWriter)o;
						}
					}
				
					return null;
				}
			}
			// Same replace, hook and load sequence as the ConsoleWriter setter, applied to the
			// file writer.
			set
			{
				lock(this)
				{
					// First remove any that may already exist
					foreach (DetailedTraceWriter o in _writers)
					{
						if (o is DetailedTraceFileWriter)
						{
							_writers.Remove( (DetailedTraceFileWriter)o );
							o.SettingsChanged -= new EventHandler(WriterSettingsChanged);
							break;
						}
					}
					if (value != null)
					{
						_writers.Add( value );
						value.SettingsChanged += new EventHandler(WriterSettingsChanged);
						LoadSettings();
					}
				}
			}			
		}

		/// <summary>
		/// Gets or sets the <see cref="DetailedTraceMemoryWriter"/> object associated with the <see cref="DetailedTraceListener"/>.
		/// </summary>
		public DetailedTraceMemoryWriter MemoryWriter
		{
			// Returns the first memory writer in the collection, or null.
			get
			{
				lock (this)
				{
					foreach (object o in _writers)
					{
						if (o is DetailedTraceMemoryWriter)
						{
							return (DetailedTraceMemoryWriter)o;
						}
					}

					return null;
				}
			}
			// Same replace, hook and load sequence as the ConsoleWriter setter, applied to the
			// memory writer.
			set
			{
				lock (this)
				{
					// First remove any that may already exist
					foreach (DetailedTraceWriter o in _writers)
					{
						if (o is DetailedTraceMemoryWriter)
						{
							_writers.Remove( (DetailedTraceMemoryWriter)o );
							o.SettingsChanged -= new EventHandler(WriterSettingsChanged);
							break;
						}
					}
					if (value != null)
					{
						_writers.Add( value );
						value.SettingsChanged += new EventHandler(WriterSettingsChanged);
						LoadSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether the trace settings will be automatically saved when the
		/// properties of this class are changed.
		/// </summary>
		public bool AutoSaveSettings
		{
			// Turning this off stops SaveSettings from writing the file, but the SaveAllSettings
			// event is still raised.
			get
			{
				lock(this)
				{
					return _autoSaveSettings;
				}
			}
			set
			{
				lock(this)
				{
					_autoSaveSettings = value;
				}
			}
		}

		/// <summary>
		/// Blocks every save and every load, including the LoadSettings calls made by the writer
		/// setters, until it is cleared.
		/// </summary>
		public bool HaltSettingSavingAndLoading 
		{
			get
			{
				lock (this)
				{
					return _haltSettingSavingAndLoading;
				}
			}
			set
			{
				lock (this)
				{
					_haltSettingSavingAndLoading = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets the <see cref="TraceFormatter"/> class to use when formatting the output of trace data.
		/// </summary>
		public DetailedTraceFormatter TraceFormatter
		{
			// The formatter is not part of the saved settings, so it must be assigned in code
			// every time.
			get
			{
				lock(this)
				{
					return _detailedTraceFormatter;
				}
			}
			set
			{
				lock(this)
				{
					_detailedTraceFormatter = value;
				}
			}
		}

		/// <summary>
		/// Gets or sets a value indicating whether dialog box messages are displayed.
		/// </summary>
		public bool DisplayDialogs
		{
			get
			{
				lock(this)
				{
					return _displayDialogs;
				}
			}
			set
			{
				lock(this)
				{
					// This setter and the ones below save only on a real change, so SetSettings
					// assigning unchanged values does not rewrite the file.
					if (_displayDialogs != value)
					{
						_displayDialogs = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Provides information on whether flush commands are automatically issued to all files.
		/// </summary>
		/// <returns>If you set the autoFlush property to true, the underlying output files are flushed automatically by calling
		/// the Flush method, for example, after every Write method call.  If autoFlush property is false, the
		/// output files must be manually flushed.</returns>
		public bool AutoFlush
		{
			// Backed by the process-wide Trace.AutoFlush, so a change here affects every listener,
			// and other code can change it too.
			get
			{
				lock(this)
				{
					return Trace.AutoFlush;
				}
			}
			set
			{
				lock(this)
				{
					if (Trace.AutoFlush != value)
					{
						Trace.AutoFlush = value;
						SaveSettings();
					}
				}
			}
		}


		/// <summary>
		/// Gets or sets which trace level is written out.
		/// </summary>
		public TraceLevel Level
		{
			// Reads and writes the shared TraceSwitch directly, so other code using the same
			// switch sees the change.
			get
			{
				lock(this)
				{
					return _traceSwitch.Level;
				}
			}
			set
			{
				lock(this)
				{
					if (_traceSwitch.Level != value)
					{
						_traceSwitch.Level = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets which date is written.
		/// </summary>
		public bool WriteDate
		{
			get
			{
				lock(this)
				{
					return _shouldWriteDate;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteDate != value)
					{
						_shouldWriteDate = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets which time is written.
		/// </summary>
		public bool WriteTime
		{
			get
			{
				lock(this)
				{
					return _shouldWriteTime;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteTime != value)
					{
						_shouldWriteTime = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the category is written.
		/// </summary>
		public bool WriteCategory
		{
			get
			{
				lock(this)
				{
					return _shouldWriteCategory;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteCategory != value)
					{
						_shouldWriteCategory = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the thread ID is written.
		/// </summary>
		public bool WriteThreadID
		{
			get
			{
				lock(this)
				{
					return _shouldWriteThreadID;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteThreadID != value)
					{
						_shouldWriteThreadID = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the process ID is written.
		/// </summary>
		public bool WriteProcessID
		{
			get
			{
				lock(this)
				{
					return _shouldWriteProcessID;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteProcessID != value)
					{
						_shouldWriteProcessID = value;
						SaveSettings();
					}
				}
			}
		}

        /// <summary>
		/// Gets or sets whether the file name is written.
		/// </summary>
		public bool WriteFileName
		{
			get
			{
				lock(this)
				{
					return _shouldWriteFileName;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteFileName != value)
					{
						_shouldWriteFileName = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the line number is written.
		/// </summary>
		public bool WriteLineNumber
		{
			get
			{
				lock(this)
				{
					return _shouldWriteLineNumber;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteLineNumber != value)
					{
						_shouldWriteLineNumber = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the entire class namespace is written instead of just the class name.
		/// </summary>
		public bool WriteClassNamespace
		{
			get
			{
				lock(this)
				{
					return _writeFullClassNamespace;
				}
			}
			set
			{
				lock(this)
				{
					if (_writeFullClassNamespace != value)
					{
						_writeFullClassNamespace = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the class name is written.
		/// </summary>
		public bool WriteClass
		{
			get
			{
				lock(this)
				{
					return _shouldWriteClass;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteClass != value)
					{
						_shouldWriteClass = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets whether the method name is written.
		/// </summary>
		public bool WriteMethod
		{
			get
			{
				lock(this)
				{
					return _shouldWriteMethod;
				}
			}
			set
			{
				lock(this)
				{
					if (_shouldWriteMethod != value)
					{
						_shouldWriteMethod = value;
						SaveSettings();
					}
				}
			}
		}
	

		/// <summary>
		/// Gets or sets the current list of known categories.  This list is used to help end-users
		/// know what categories are available.  Once a category is trace to the output and ShouldWrite
		/// is called, the category is added to the list of known categories.
		/// </summary>
		public Hashtable KnownCategories
		{
			// Returns the live table. Adding to it directly does not save; only assigning a
			// different table through the setter does.
			get
			{
				lock(this)
				{
					return _knownCategories;
				}
			}
			set
			{
				lock(this)
				{
					if (value == null)
					{
						throw new ArgumentNullException("value");
					}
					if (_knownCategories != value)
					{
						_knownCategories = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// Gets or sets the current list of ignored categories.
		/// </summary>
		public Hashtable IgnoredCategories
		{
			// Returns the live table, and the setter compares tables by reference, as for
			// KnownCategories.
			get
			{
				lock(this)
				{
					return _ignoredCategories;
				}
			}
			set
			{
				lock(this)
				{
					if (value == null)
					{
						throw new ArgumentNullException("value");
					}
					if (_ignoredCategories != value)
					{
						_ignoredCategories = value;
						SaveSettings();
					}
				}
			}
		}

		/// <summary>
		/// A writer's option change saves the whole combined settings document, except while
		/// SetSettings is pushing settings into the writers.
		/// </summary>
		private void		WriterSettingsChanged( object sender, EventArgs e )
		{
			lock (this)
			{
				if (!_ignoreAllWriterSettingsChangedEvents)
				{
					SaveSettings();
				}
			}
		}

		/// <summary>
		/// Adds a fragment to the pending line without completing it. Any exception is reported,
		/// not thrown to the caller.
		/// </summary>
		public override void Write(string message, string category)
		{
			lock (this)
			{
				try
				{
					Output( message, category, false );
				}
				catch ( System.Exception writeException )
				{
					OutputInternalException( "Write", "Unable to write the following message '" + message + "'", writeException );
				}
			}
		}

		/// <summary>
		/// Uses an empty category, which ShouldWrite neither records nor filters. The lock is
		/// re-entrant, so taking it again inside Write is fine.
		/// </summary>
		public override void Write(string message)
		{
			lock(this)
			{
				Write( message, string.Empty );
			}
		}

		/// <summary>
		/// Completes the pending line, which triggers formatting, event logging and writer output
		/// in Output.
		/// </summary>
		public override void WriteLine(string message, string category)
		{
			lock(this)
			{
				try
				{
					Output( message, category, true );
				}
				catch (System.Exception writeLineException)
				{
					OutputInternalException( "WriteLine", "Unable to write the following message '" + message + "'", writeLineException );
				}
			}
		}

		public override void WriteLine(string message)
		{
			lock(this)
			{
				WriteLine( message, string.Empty );
			}
		}

		/// <summary>
		/// The message is logged first, inside the lock, and the dialog is shown outside it, so
		/// other threads can trace while it is open. A non-empty category is placed on its own line
		/// above the message. Abort kills the process, Retry breaks into the debugger, and Ignore,
		/// the default button, carries on.
		/// </summary>
		public override void Fail(string message, string category)
		{
			lock(this)
			{
				WriteLine( message, category );
			}
			try
			{
				if (DisplayDialogs)
				{
					if (category != null && category != string.Empty)
					{
						message = category + "\n" + message;
					}
					string caption = "Assertion Failed: Abort=Quit, Retry=Debug, Ignore=Continue";
					System.Windows.Forms.DialogResult result;
					result = Ixritra.PM.Windows.Forms.ScrollMessageBox.Show( message, caption, System.Windows.Forms.MessageBoxButtons.AbortRetryIgnore,
						System.Windows.Forms.MessageBoxIcon.Hand, System.Windows.Forms.MessageBoxDefaultButton.Button3 );
					switch (result)
					{
						case System.Windows.Forms.DialogResult.Abort:
							System.Diagnostics.Process.GetCurrentProcess().Kill();
							break;
						case System.Windows.Forms.DialogResult.Retry:
							Debugger.Break();
							break;
					}
				}
			}
			catch (System.Exception failException)
			{
				OutputInternalException( "Fail", "Unable to display a fail dialog with the following message '" + message + "'", failException );
			}
		}

		/// <summary>
		/// Not locked: it simply flushes each writer. Output calls it after each written line while
		/// AutoFlush is true.
		/// </summary>
		public override void Flush()
		{
			foreach (DetailedTraceWriter writer in _writers)
			{
				writer.Flush();
			}
		}

		/// <summary>
		/// Closes each writer but leaves them in the collection, so later output still goes to the
		/// closed writers.
		/// </summary>
		public override void Close()
		{
			foreach (DetailedTraceWriter writer in _writers)
			{
				writer.Close();
			}
		}


		/// <summary>
		/// Builds an indented XML document: the root holds Level, DisplayDialogs and AutoFlush, a
		/// Categories section with known and ignored keys, and an OutputOptions section. Booleans
		/// are written with ToString, as "True" or "False", which Convert.ToBoolean reads back.
		/// Each writer's own settings follow as raw text while the root is still open, so Close
		/// ends the root after them.
		/// </summary>
		public string GetSettings()
		{
			StringWriter stringWriter = new StringWriter();

			XmlTextWriter writer = new XmlTextWriter( stringWriter );
			writer.Formatting = Formatting.Indented;

			writer.WriteStartDocument();
		
			writer.WriteStartElement( SettingsRootElementName );
			writer.WriteElementString( LevelElementName, Level.ToString() );
			writer.WriteElementString( DisplayDialogsElementName, DisplayDialogs.ToString() );
			writer.WriteElementString( AutoFlushElementName, AutoFlush.ToString() );
			
			writer.WriteStartElement( CategoriesSectionElementName );
			writer.WriteStartElement( KnownCategoriesElementName );
			IDictionaryEnumerator enumerator = _knownCategories.GetEnumerator();
			while (enumerator.MoveNext())
			{
				writer.WriteElementString( CategoryElementName, enumerator.Key.ToString() );				
			}
			writer.WriteEndElement();
			writer.WriteStartElement( IgnoredCategoriesElementName );
			enumerator = _ignoredCategories.GetEnumerator();
			while (enumerator.MoveNext())
			{
				writer.WriteElementString( CategoryElementName, enumerator.Key.ToString() );			
			}
			writer.WriteEndElement();		
			writer.WriteEndElement();

			writer.WriteStartElement( OutputOptionsSectionElementName );
			writer.WriteElementString( WriteDateElementName, WriteDate.ToString() );
			writer.WriteElementString( WriteTimeElementName, WriteTime.ToString() );
			writer.WriteElementString( WriteCategoryElementName, WriteCategory.ToString() );
			writer.WriteElementString( WriteThreadIDElementName, WriteThreadID.ToString() );
			writer.WriteElementString( WriteProcessIDElementName, WriteProcessID.ToString() );
			writer.WriteElementString( WriteFileNameElementName, WriteFileName.ToString() );
			writer.WriteElementString( WriteLineNumberElementName, WriteLineNumber.ToString() );
			writer.WriteElementString( WriteClassNamespaceElementName, WriteClassNamespace.ToString() );
			writer.WriteElementString( WriteClassElementName, WriteClass.ToString() );
			writer.WriteElementString( WriteMethodElementName, WriteMethod.ToString() );
			writer.WriteEndElement();

			writer.WriteRaw( "\r\n\r\n" );

			foreach (DetailedTraceWriter w in _writers)
			{
				string s = w.GetSettings();
				writer.WriteRaw( s + "\r\n\r\n" );
			}
			
			writer.Close();

			return stringWriter.ToString();
		}
		/// <summary>
		/// Does nothing for null or empty input, which includes the empty file LoadSettings creates
		/// on first run. Each value goes through its property, so only real changes call
		/// SaveSettings, and those are skipped while loading. A missing element keeps the current
		/// value. A bad level name or boolean text throws out of this method.
		/// </summary>
		public void SetSettings(string settings)
		{
			if (settings == null || settings == string.Empty)
			{
				return;
			}
			StringReader stringReader = new StringReader( settings );

			XPathDocument xmlDoc = new XPathDocument( stringReader );
			XPathNavigator navigator = xmlDoc.CreateNavigator();

			// First read the general tracing settings

			XPathNodeIterator settingsRootNodeIterator = null;
			XPathNodeIterator settingsNodeIterator = null;
			XPathNodeIterator settingsOptionsNodeIterator = null;
			XPathNodeIterator categoriesNodeIterator = null;
			XPathNodeIterator knownCategoriesNodeIterator = null;
			XPathNodeIterator ignoredCategoriesNodeIterator = null;
			XPathNodeIterator tempNodeIterator = null;
			
			settingsNodeIterator = navigator.Select( "//" + SettingsRootElementName );
			if (settingsNodeIterator.Count > 0)
			{
				settingsNodeIterator.MoveNext();
				settingsRootNodeIterator = settingsNodeIterator.Current.Select( LevelElementName );
				if (settingsRootNodeIterator.Count > 0)
				{
					settingsRootNodeIterator.MoveNext();
					// Enum.Parse ignores case here, so "warning" and "Warning" both give
					// TraceLevel.Warning.
					Level = (TraceLevel)Enum.Parse( typeof(TraceLevel), settingsRootNodeIterator.Current.Value, true );
				}
				settingsRootNodeIterator = settingsNodeIterator.Current.Select( DisplayDialogsElementName );
				if (settingsRootNodeIterator.Count > 0)
				{
					settingsRootNodeIterator.MoveNext();
					DisplayDialogs = Convert.ToBoolean( settingsRootNodeIterator.Current.Value );
				}
				settingsRootNodeIterator = settingsNodeIterator.Current.Select( AutoFlushElementName );
				if (settingsRootNodeIterator.Count > 0)
				{
					settingsRootNodeIterator.MoveNext();
					AutoFlush = Convert.ToBoolean( settingsRootNodeIterator.Current.Value );
				}
			}
			categoriesNodeIterator = navigator.Select( "//" + CategoriesSectionElementName );
			if (categoriesNodeIterator.Count > 0)
			{
				categoriesNodeIterator.MoveNext();
				knownCategoriesNodeIterator = categoriesNodeIterator.Current.Select( KnownCategoriesElementName );
				if (knownCategoriesNodeIterator.Count > 0)
				{
					knownCategoriesNodeIterator.MoveNext();
					// The known list is cleared only when a KnownCategories element is present, so
					// an older document without one keeps the current categories.
					_knownCategories.Clear();
					settingsRootNodeIterator = knownCategoriesNodeIterator.Current.Select( CategoryElementName );
					while (settingsRootNodeIterator.MoveNext())
					{
						_knownCategories[settingsRootNodeIterator.Current.Value] = null;
					}
				}
				ignoredCategoriesNodeIterator = categoriesNodeIterator.Current.Select( IgnoredCategoriesElementName );
				if (ignoredCategoriesNodeIterator.Count > 0)
				{
					ignoredCategoriesNodeIterator.MoveNext();
					// Like the known list, the ignored list is replaced only when its element
					// exists in the document.
					_ignoredCategories.Clear();
					settingsRootNodeIterator = ignoredCategoriesNodeIterator.Current.Select( CategoryElementName );
					while (settingsRootNodeIterator.MoveNext())
					{
						_ignoredCategories[settingsRootNodeIterator.Current.Value] = null;
					}
				}
			}
			settingsOptionsNodeIterator = navigator.Select( "//" + OutputOptionsSectionElementName );
			if (settingsOptionsNodeIterator.Count > 0)
			{
				settingsOptionsNodeIterator.MoveNext();
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteDateElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteDate = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteTimeElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteTime = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteCategoryElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteCategory = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteThreadIDElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteThreadID = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteProcessIDElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteProcessID = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteFileNameElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteFileName = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteLineNumberElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteLineNumber = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteClassNamespaceElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteClassNamespace = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteClassElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteClass = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
				tempNodeIterator = settingsOptionsNodeIterator.Current.Select( WriteMethodElementName );
				if (tempNodeIterator.Count > 0)
				{
					tempNodeIterator.MoveNext();
					WriteMethod = Convert.ToBoolean( tempNodeIterator.Current.Value );
				}
			}

			// Read the writer settings

			try
			{
				// Each writer gets the full document and picks out its own part. The flag stays
				// set until the finally block, so a throwing writer can't leave change events
				// ignored for good.
				_ignoreAllWriterSettingsChangedEvents = true;
				foreach (DetailedTraceWriter w in _writers)
				{
					w.SetSettings( settings );
				}
			}
			finally
			{
				_ignoreAllWriterSettingsChangedEvents = false;
			}
		}

		/// <summary>
		/// Fills only the fields whose Write flags are on. A null category becomes empty. If
		/// anything throws, the failure is reported and the partly filled record is still returned,
		/// so the line is not lost.
		/// </summary>
		private DetailedTraceData GetDetailedTraceData(string category)
		{
			if (category == null)
			{
				category = string.Empty;
			}
			DetailedTraceData data = new DetailedTraceData();
			try
			{
				if (_shouldWriteDate || _shouldWriteTime)
				{
					// One DateTime.Now reading feeds both Date and Time, so the two can't disagree
					// across a second or midnight boundary.
					DateTime now = DateTime.Now;
					if (_shouldWriteDate)
					{
						data.Date = now;
					}
					if (_shouldWriteTime)
					{
						data.Time = now;
					}
				}
				if (_shouldWriteCategory)
				{
					data.Category = category;
				}
				if (_shouldWriteProcessID)
				{
					data.ProcessID = System.Diagnostics.Process.GetCurrentProcess().Id;
				}
				if (_shouldWriteThreadID)
				{
					// The thread ID recorded is the hash code of the current Thread object.
					data.ThreadID = Thread.CurrentThread.GetHashCode();
				}
				// The stack walk is the costly step, so it runs only if at least one caller field
				// is wanted. A null frame leaves all four fields unset.
				if (_shouldWriteFileName || _shouldWriteLineNumber || _shouldWriteClass || _shouldWriteMethod)
				{
					StackFrame stackFrame = this.GetNonSystemStackFrame();
					if (stackFrame != null)
					{
						if (_shouldWriteFileName)
						{
							data.FileName = GetFileName( stackFrame );
						}
						if (_shouldWriteLineNumber)
						{
							data.LineNumber = stackFrame.GetFileLineNumber();
						}
						if (_shouldWriteClass)
						{
							string classNamespace = stackFrame.GetMethod().DeclaringType.FullName;
							if (!_writeFullClassNamespace)
							{
								classNamespace = GetClassFromNamespace( classNamespace );
							}
							data.Class = classNamespace;
						}
						if (_shouldWriteMethod)
						{
							data.Method = stackFrame.GetMethod().Name;
						}
					}
				}
			}
			catch (System.Exception getDetailExceptionData)
			{
				OutputInternalException( "GetDetailedTraceData", "Unable to create detailed data.", getDetailExceptionData );
			}
			return data;
		}

		/// <summary>
		/// Reports a failure inside the tracing code through three channels in turn: an Error entry
		/// in the event log, Debugger.Log, and an optional dialog. Nothing here throws back to the
		/// caller except the final plain MessageBox.
		/// </summary>
		private void OutputInternalException(string method, string message, System.Exception exception)
		{
			message = String.Format( "An exception occurred within the tracing methods.\r\n\r\n" +
				"Exception: DetailedTraceListener.{0}\r\n" +
				"Message=[{1}]\r\n" +
				"Exception=[{2}]\r\n\r\n" +
				"Stack trace:\r\n{3}",
				method, message, exception.Message, exception.StackTrace );

			TraceLevel levelBackup = _traceSwitch.Level;
			Ixritra.PM.Security.ImpersonateUser iu = null;
			try
			{
				if (_adminUser != null && _adminUser.Length > 0)
				{
					try
					{
						// When impersonating, the shared switch is turned Off first so that no
						// trace output runs while the identity is switched. The nested finally
						// restores the old level even if Undo throws.
						_traceSwitch.Level = TraceLevel.Off;
						iu = new Ixritra.PM.Security.ImpersonateUser( _adminUser, _adminDomain, _adminPassword );
						iu.Impersonate();
					}
					catch (Exception)
					{
						// Unable to impersonate, ignore the error and do not impersonate.
						iu = null;
					}
				}
				EventLog log = new EventLog( "Application", ".", _applicationName );
				EventLogEntryType entryType = EventLogEntryType.Error;
				log.WriteEntry( message, entryType, 0, 0 );
			}
			catch (Exception)
			{
			}
			finally
			{
				try
				{
					if (iu != null)
					{
						iu.Undo();
					}
				}
				finally
				{
					_traceSwitch.Level = levelBackup;
				}
			}
            // Sent to any attached debugger at level 1 in the "Error" category, whether or not the
            // event-log write worked.
            Debugger.Log(1, "Error", message);
			if (DisplayDialogs)
			{
				try
				{
					Ixritra.PM.Windows.Forms.ScrollMessageBox.Show( message, "Tracing Error", System.Windows.Forms.MessageBoxButtons.OK,
						System.Windows.Forms.MessageBoxIcon.Hand );
				}
				catch (System.Exception scrollMessageException)
				{
					// If the scrolling box itself fails, the standard MessageBox shows that
					// failure together with the original report.
					System.Windows.Forms.MessageBox.Show( "ScrollMessageBox failed with the following error [" + scrollMessageException.Message +
						"].  Displaying original error using MessageBox..." + System.Environment.NewLine + System.Environment.NewLine + message,
						"Tracing Error", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand );
				}
			}

		}

		private StackFrame GetNonSystemStackFrame()
		{
			StackTracer tracer = new StackTracer( true );
			int frameIndex = tracer.FindFirstNonMatchingStackFrameIndex( s_tracingRelatedNamespaces );
			StackFrame stackFrame = tracer.GetFrame( frameIndex );
			return stackFrame;
		}

		/// <summary>
		/// Reduces a full source path to its file name, for example "C:\src\App\Form1.cs" gives
		/// "Form1.cs". When the frame has no file information, StackFrame.GetFileName returns null
		/// and the result is "File?".
		/// </summary>
		private string GetFileName(StackFrame stackFrame)
		{
			if (stackFrame == null)
			{
				return UnknownFileName;
			}
			string file = UnknownFileName;
			string fileNameAndPath = stackFrame.GetFileName();
			if (fileNameAndPath != null)
			{
				FileInfo fileInfo = new FileInfo( fileNameAndPath );
				file = fileInfo.Name;
			}
			return file;
		}

		/// <summary>
		/// Keeps the text after the last dot: "A.B.Widget" has its last dot at 3, so the substring
		/// starts at 4 and gives "Widget". A name with no dot gives index -1 + 1 = 0, which returns
		/// the whole string.
		/// </summary>
		private string GetClassFromNamespace(string classNamespace)
		{
			if (classNamespace == null)
			{
				throw new ArgumentNullException("classNamespace");
			}
			string c = string.Empty;
			int lastIndexOf = classNamespace.LastIndexOf('.') + 1;
			if (lastIndexOf >= 0)
			{
				c = classNamespace.Substring( lastIndexOf );
			}
			return c;
		}

		/// <summary>
		/// Returns true only if the listener is open, the level is not Off, and at least one writer
		/// is enabled. Only then is a non-empty category recorded: a new one is added to the known
		/// list and saved before the ignore check, so ignored categories still show up as known.
		/// </summary>
		private bool ShouldWrite(string category)
		{
			bool shouldWrite = false;
			if (!_closed && _traceSwitch.Level != TraceLevel.Off)
			{
				foreach (DetailedTraceWriter w in _writers)
				{
					if (w.Enabled)
					{
						shouldWrite = true;
						break;
					}
				}
			}
			if (shouldWrite && category != null && category != string.Empty)
			{
				if (!_knownCategories.Contains( category ))
				{
					_knownCategories.Add( category, null );
					SaveSettings();
				}
				if (_ignoredCategories.Contains( category ))
				{
					shouldWrite = false;
				}
			}
			return shouldWrite;
		}


		/// <summary>
		/// Checks run in order: loading in progress, halted, then auto-save. The file is rewritten
		/// with FileMode.Create, which truncates it. The SaveAllSettings event fires after the file
		/// step whether or not auto-save was on, but not when either of the first two checks
		/// returned.
		/// </summary>
		public void SaveSettings()
		{
			if (_ignoreSaveSettings)
			{
				return;
			}
			if (_haltSettingSavingAndLoading)
			{
				return;
			}
			if (_autoSaveSettings)
			{
				IsolatedStorageFileStream fileStream = null;
				StreamWriter writer = null;
				try
				{
					IsolatedStorageFile isolatedStorage = IsolatedStorageFile.GetStore( IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Roaming | IsolatedStorageScope.Assembly, null, null );

					fileStream = new IsolatedStorageFileStream( TraceSettingsFilename, FileMode.Create, isolatedStorage );
					writer = new StreamWriter( fileStream );
					string settings = GetSettings();
					writer.WriteLine( settings );
				}
				catch (System.Exception e)
				{
					// A failed save turns auto-save off so each later setter doesn't fail again.
					// Dialogs are off while the failure is reported and are restored afterwards.
					_autoSaveSettings = false;
					bool shouldDisplayDialogs = _displayDialogs;
					try
					{
						_displayDialogs = false;
						OutputInternalException( "SaveSettings", "Unable to save settings.", e );
					}
					finally
					{
						_displayDialogs = shouldDisplayDialogs;
					}
				}
				finally
				{
					if (writer != null)
					{
						writer.Close();
					}
					if (fileStream != null)
					{
						fileStream.Close();
					}
				}
			}

			// Trigger the event for all settings
			try
			{
				OnSaveAllSettings();
			}
			catch (System.Exception e)
			{
				OutputInternalException( "SaveSettings", "Unable to save settings due to an exception generated by a listener.", e );
			}

		}
		/// <summary>
		/// Reads the file only while auto-save is on. OpenOrCreate means the first run gets an
		/// empty file, which SetSettings ignores. Saves stay blocked until the finally block, and
		/// any failure turns auto-save off and is reported without a dialog.
		/// </summary>
		public void LoadSettings()
		{	
			if (_haltSettingSavingAndLoading)
			{
				return;
			}
			IsolatedStorageFile isolatedStorage = null;
			IsolatedStorageFileStream fileStream = null;
			StreamReader reader = null;
			try
			{
				_ignoreSaveSettings = true;
				if (_autoSaveSettings)
				{
					isolatedStorage = IsolatedStorageFile.GetStore( IsolatedStorageScope.User | IsolatedStorageScope.Domain | IsolatedStorageScope.Roaming | IsolatedStorageScope.Assembly, null, null );

					fileStream = new IsolatedStorageFileStream( TraceSettingsFilename, FileMode.OpenOrCreate, isolatedStorage );
					reader = new StreamReader( fileStream );
					string settings = reader.ReadToEnd();
					if (settings == null)
					{
						throw new System.InvalidOperationException( "Failed to read in settings." );
					}
					SetSettings( settings );
				}

				// Trigger the event for all settings
				try
				{
					// A throwing LoadAllSettings handler is reported under its own message and
					// does not count as a load failure, so auto-save stays on.
					OnLoadAllSettings();
				}
				catch (System.Exception e)
				{
					OutputInternalException( "LoadSettings", "Unable to load settings due to an exception generated by a listener.", e );
				}
			}
			catch (System.Exception e)
			{
				_autoSaveSettings = false;
				bool shouldDisplayDialogs = _displayDialogs;
				try
				{
					_displayDialogs = false;
					OutputInternalException( "LoadSettings", "Unable to load settings.", e );
				}
				finally
				{
					_displayDialogs = shouldDisplayDialogs;
				}
			}
			finally
			{
				_ignoreSaveSettings = false;
				if (reader != null)
				{
					reader.Close();
				}
				if (fileStream != null)
				{
					fileStream.Close();
				}
				// The store is closed and disposed only if it was opened, that is, when auto-save
				// was on.
				if (isolatedStorage != null)
				{
					isolatedStorage.Close();
					isolatedStorage.Dispose();
				}
			}
		}



		/// <summary>
		/// Exception and Error lines, and Warning lines, go ahead even when ShouldWrite is false,
		/// so that they reach the event log. Example: Write("a","X") then WriteLine("b","X") gives
		/// one line with the message "ab" and the time and caller of the first call. The finally
		/// block clears the pending record whenever a line ends, even after a failure, so a broken
		/// line never prefixes the next one.
		/// </summary>
		private void Output( string message, string category, bool endLine)
		{
			try
			{
				bool exceptionCategory = false;
				bool warningCategory = false;
				if (category == "Exception" || category == "Error")
				{
					exceptionCategory = true;
				}
				if (category == "Warning")
				{
					warningCategory = true;
				}
				bool shouldWrite = ShouldWrite( category );
				if (shouldWrite || exceptionCategory || warningCategory)
				{
					// Build up the detail message string.
					if (_detailedTraceData == null)
					{						
						_detailedTraceData = GetDetailedTraceData( category );
					}
					_detailedTraceData.Message += message;

					if (endLine)
					{

						// The end of the line was hit, now that we can format the entire message.
						string detailedString = _detailedTraceFormatter.CreateString( _detailedTraceData );
						// Fix the end of line characters before displaying in a message box.
						message = FixEndOfLineCharacters( message );
						// The event-log entry type follows the category: Warning gives a Warning
						// entry, and Exception or Error gives an Error entry. Failures here are
						// swallowed so writer output still happens.
						if (exceptionCategory || warningCategory)
						{
							Ixritra.PM.Security.ImpersonateUser iu = null;
							try
							{
								if (_adminUser != null && _adminUser.Length > 0)
								{
									try
									{
										iu= new Ixritra.PM.Security.ImpersonateUser(_adminUser, _adminDomain, _adminPassword);
										iu.Impersonate();
									}
									catch (Exception)
									{
										// Unable to impersonate, ignore the error and do not impersonate.
										iu = null;
									}
								}
			
								EventLog log = new EventLog( "Application", ".", _applicationName );
								EventLogEntryType entryType = EventLogEntryType.Error;
								if (warningCategory)
								{
									entryType = EventLogEntryType.Warning;
								}
								log.WriteEntry( detailedString, entryType, 0, 0 );
							}
							catch (Exception)
							{
								// Ignore all exceptions
							}
							finally
							{
								if (iu != null)
								{
									iu.Undo();
								}
							}
						}
						// Writers get the formatted string and the raw record only if ShouldWrite
						// allowed it. The flush after each line depends on the global AutoFlush.
						if (shouldWrite)
						{
							foreach (DetailedTraceWriter w in _writers)
							{
								w.WriteLine( detailedString, _detailedTraceData );
							}
							if (Trace.AutoFlush)
							{
								Flush();
							}
						}
					}
				}
			}
			catch (System.Exception e)
			{
				OutputInternalException( "Output", "Unable to output the following message '" + message + "'", e );
			}
			finally
			{
				if (endLine)
				{
					_detailedTraceData = null;
				}
			}
		}

		/// <summary>
		/// Rewrites every lone '\r' or '\n' as "\r\n" and leaves existing pairs alone. For
		/// "a\nb\r": the '\n' at 1 gets a '\r' inserted before it, giving "a\r\nb\r", and i moves
		/// past the pair. The final '\r' at 4 then gets a '\n' appended, giving "a\r\nb\r\n". Null
		/// returns null.
		/// </summary>
		private string FixEndOfLineCharacters( string fixString )
		{
			if (fixString == null)
			{
				return null;
			}
			for (int i = 0; i < fixString.Length; i++)
			{
				if (fixString[i] == '\r' || fixString[i] == '\n')
				{
					if (fixString[i] == '\r')
					{
						bool shouldInsertNewline = false;
						if (i < fixString.Length - 1)
						{
							if (fixString[i + 1] != '\n')
							{
								shouldInsertNewline = true;
							}
						}
						else
						{
							shouldInsertNewline = true;
						}
						if (shouldInsertNewline)
						{
							fixString = fixString.Insert( i + 1, "\n" );
							// Skips the inserted '\n', so it isn't examined again as a lone
							// newline.
							i++;
						}
					}
					else
					{
						bool shouldInsertCarraiageReturn = false;
						if (i > 0)
						{
							if (fixString[i - 1] != '\r')
							{
								shouldInsertCarraiageReturn = true;
							}
						}
						else
						{
							shouldInsertCarraiageReturn = true;
						}
						if (shouldInsertCarraiageReturn)
						{
							fixString = fixString.Insert( i, "\r" );
							// After inserting '\r', index i points at that '\r', so stepping once
							// lands back on the '\n'. The loop's own increment then moves past the
							// pair.
							i++;
						}
					}
				}
			}
			return fixString;
		}
	}
	
}
