/*
 * Sets up and runs application-wide tracing through System.Diagnostics.Trace. A single static
 * DetailedTraceListener replaces every other listener, and a shared TraceSwitch decides which info
 * and verbose messages are written. SetupTracing must run first: it builds the listener with its
 * formatter and its console, memory and file writers, then loads settings. It can also install a
 * keyboard hook on the calling thread and tie settings loading and saving to a file guarded by a
 * reader/writer lock. Once the hook is in, Ctrl+Shift+D opens a modal trace dialog over the
 * listener. The other static methods format exceptions with their inner chain and the caller's
 * stack, and dump DataView, DataTable and DataSet contents as fixed-width text rows.
 */
using System;
using System.Text;
using System.IO;
using System.Runtime.InteropServices;
using System.Data;
using System.Diagnostics;

namespace Ixritra.PM.Diagnostics
{
	public class TraceFormat
	{
		#region Class Member Declarations

		//Buffer size to preallocate for a StringBuilder used to hold error message details.
		private const int DefaultErrorMessageSize = 300;

		/// <summary>
		/// Milliseconds that SaveTraceSettings and LoadTraceSettings wait for the settings lock, so
		/// 10000 gives ten seconds before the acquire call gives up with an exception.
		/// </summary>
		private const int TraceSettingsLockTimeout_ms = 10000;
		#endregion


		#region User32 keyboard DLL Imports

		/// <summary>
		/// The high bit (0x8000) of the result is set while the key is down at the moment of the
		/// call, which AreTraceDialogKeysPressed tests.
		/// </summary>
		[DllImport("user32.dll")] private static extern short GetAsyncKeyState(int vKey);

		[DllImport("kernel32")] private static extern uint GetCurrentThreadId();

		public delegate IntPtr HookProc(int code, UIntPtr wParam, IntPtr lParam);

		/// <summary>
		/// HookKeyboard passes the current thread's id and no module handle, so the hook only sees
		/// keyboard messages for that thread, not for the whole desktop.
		/// </summary>
		[DllImport("user32")] private static extern IntPtr SetWindowsHookEx(HookType hook, HookProc callback, IntPtr hmod, uint threadId);

		[DllImport("user32")] private static extern bool UnhookWindowsHookEx(IntPtr hookId);

		[DllImport("user32")] private static extern IntPtr CallNextHookEx(IntPtr hookId, int code, UIntPtr wParam, IntPtr lParam);
		#endregion


		#region Hook and Keyboard Callback Definitions

		private enum HookType : int { Keyboard = 2 }

		/// <summary>
		/// The delegate is held in a static field so it stays reachable while native code holds the
		/// hook; a delegate built inline for the call could be collected while the hook is still
		/// installed.
		/// </summary>
		private static HookProc s_keyboardHookProc = new HookProc(KeyboardProc);
		/// <summary>
		/// Zero means no hook is installed; HookKeyboard, UnhookKeyboard and
		/// DisplayTraceDialogOnKeyPress use this field as the only record of hook state.
		/// </summary>
		private static IntPtr s_keyboardHookId = IntPtr.Zero;
		#endregion


		#region Keyboard Key Code Definitions

		/// <summary>
		/// Win32 virtual-key codes; the left and right Ctrl and Shift keys are listed separately so
		/// that either side counts.
		/// </summary>
		private enum Key : int
		{
			D = 0x44,
			T = 0x54,
			LeftShift = 0xA0,
			RightShift = 0xA1,
			LeftControl = 0xA2,
			RightControl = 0xA3
		}
		#endregion


		#region Keyboard Callback Declarations

		/// <summary>
		/// Does nothing if a hook id is already held, so repeated calls do not install a second
		/// hook. If SetWindowsHookEx fails it returns zero, which leaves the class in the unhooked
		/// state.
		/// </summary>
		public static void HookKeyboard()
		{
			if (s_keyboardHookId == IntPtr.Zero)
			{
				uint threadId = GetCurrentThreadId();
				s_keyboardHookId = SetWindowsHookEx(HookType.Keyboard, s_keyboardHookProc, IntPtr.Zero, threadId);
			}
		}

		public static void UnhookKeyboard()
		{
			if (s_keyboardHookId != IntPtr.Zero)
			{
				UnhookWindowsHookEx(s_keyboardHookId);
				s_keyboardHookId = IntPtr.Zero;
			}
		}

		/// <summary>
		/// A negative code means the message must be passed on untouched. When the key check opens
		/// the dialog, -1 is returned without calling the next hook, which keeps the keystroke from
		/// the window; otherwise the message is forwarded down the hook chain. The dialog is shown
		/// modally inside this call, so it returns only after the dialog closes.
		/// </summary>
		public static IntPtr KeyboardProc(int code, UIntPtr wParam, IntPtr lParam)
		{
			bool handledKey = false;
			IntPtr result = IntPtr.Zero;
			if ( code >= 0 )
			{
				handledKey = DisplayTraceDialogIfKeysPressed();
				if ( handledKey )
				{
					result = new IntPtr(-1);
				}
			}
			if ( code < 0 || !handledKey)
			{
				result = CallNextHookEx(IntPtr.Zero, code, wParam, lParam);
			}

			return result;
		}
		#endregion


		#region Trace Member Declarations

		/// <summary>
		/// Type names whose stack frames are skipped when the current stack is reported, so
		/// GetExceptionDetails and Fail report from their caller rather than from inside this
		/// class.
		/// </summary>
		private static string[] _namespacesToSkip = new string[] { "Ixritra.PM.Diagnostics.TraceFormat" };


		/// <summary>
		/// The one switch that SetupTracing hands to the listener and that Info and Verbose read on
		/// each call, so a change made through Level takes effect on the next message.
		/// </summary>
		private static TraceSwitch s_traceSwitch = new TraceSwitch("General", "Entire Application");
		/// <summary>
		/// Set while the trace dialog is open so that further key presses, or another thread, do
		/// not open a second dialog.
		/// </summary>
		private static bool _traceDialogBeingDisplayed = false;
		private static DetailedTraceListener _detailedTraceListener = null;

		/// <summary>
		/// Save takes the reader side because it only reads the listener's settings; Load takes the
		/// writer side because SetSettings changes them.
		/// </summary>
		private static System.Threading.ReaderWriterLock s_traceSettingsReadWriteLock = new System.Threading.ReaderWriterLock();
		/// <summary>
		/// Path of the external settings file; it is non-null only when SetupTracing found that
		/// file and wired the save and load handlers to it.
		/// </summary>
		private static string s_traceSettingsFileName = null;
		#endregion


		#region Ctor(s)

		/// <summary>
		/// Private so the class is used only through its static members.
		/// </summary>
		private TraceFormat()
		{
		}
		#endregion


		#region Public Properties
 
		/// <summary>
		/// Get the DetailedTraceListener.  You can use this to get/set the trace listeners 
		/// settings, as well as control the actual output of the trace messages, e.g. 
		/// FileWriter, ConsoleWriter, and MemoryWriter.
		/// </summary>
		public static DetailedTraceListener DetailedTraceListener
		{
			// Null until SetupTracing succeeds, and null again if a setup attempt threw.
			get {return _detailedTraceListener;}
		}
 
               public static TraceLevel Level
               {
                       get {return s_traceSwitch.Level;}
                       set {s_traceSwitch.Level = value;}
               }

               public static bool TraceError
               {
                       get { return s_traceSwitch.TraceError; }
               }

               public static bool TraceWarning
               {
                       get { return s_traceSwitch.TraceWarning; }
               }

               public static bool TraceInfo
               {
                       get { return s_traceSwitch.TraceInfo; }
               }

               public static bool TraceVerbose
               {
                       get { return s_traceSwitch.TraceVerbose; }
               }

               #endregion


		#region Public Methods

		/// <summary>
		/// Checks the flag without a lock first to avoid locking on every keystroke, then checks it
		/// again under the lock so only one caller claims the dialog. The flag is cleared after
		/// ShowDialog returns. Returns true only when this call showed the dialog; it returns false
		/// when the keys were not down or a dialog was already open.
		/// </summary>
		internal static bool DisplayTraceDialogIfKeysPressed()
		{
			bool traceDialogWasDisplayed = false;
			if ( !_traceDialogBeingDisplayed )
			{
				bool shouldDisplayDialog = AreTraceDialogKeysPressed();

				if ( shouldDisplayDialog )
				{
					bool displayTraceDialog = false;
					lock(typeof(TraceFormat))
					{
						if ( !_traceDialogBeingDisplayed )
						{
							_traceDialogBeingDisplayed = true;
							displayTraceDialog = true;
						}
					}
					if ( displayTraceDialog )
					{
						DetailedTraceDialog traceDialog = new DetailedTraceDialog(_detailedTraceListener);
						traceDialog.ShowDialog();
						traceDialogWasDisplayed = true;
						_traceDialogBeingDisplayed = false;
					}
				}
			}
			return traceDialogWasDisplayed;
		}

		/// <summary>
		/// The shorter overloads turn on automatic saving, the key-press dialog and dialogs, and
		/// forward to the five-argument version with null for any name or path not given.
		/// </summary>
		public static void SetupTracing()
		{
			SetupTracing(true, true, true);
		}

		public static void SetupTracing(string applicationName)
		{
			SetupTracing(true, true, true, applicationName);
		}

		public static void SetupTracing(bool saveSettingsAutomatically, bool displayTraceDialogOnKeyPress, bool displayDialogs)
		{
			SetupTracing(saveSettingsAutomatically, displayTraceDialogOnKeyPress, displayDialogs, null, null);
		}

		public static void SetupTracing(bool saveSettingsAutomatically, bool displayTraceDialogOnKeyPress, bool displayDialogs, string applicationName)
		{
			SetupTracing(saveSettingsAutomatically, displayTraceDialogOnKeyPress, displayDialogs, applicationName, null);
		}

		/// <summary>
		/// Only the first successful call builds the listener; later calls return at once, even
		/// with different arguments. If any step throws, the field is reset to null so a later call
		/// can retry, the failure is written through Trace, and the exception is rethrown.
		/// </summary>
		public static void SetupTracing(bool saveSettingsAutomatically, bool displayTraceDialogOnKeyPress, bool displayDialogs, string applicationName, string traceFileLocation)
		{
			try
			{
                if (_detailedTraceListener != null)
                {
                    //Trace had already been setup... So ignore the subsequent calls.
                    return;
                }
 
				_detailedTraceListener = new DetailedTraceListener(s_traceSwitch, saveSettingsAutomatically, false, applicationName);
				_detailedTraceListener.DisplayDialogs = displayDialogs;
				//Hault setting saving and loading until after we add in the writer objects.
				_detailedTraceListener.HaltSettingSavingAndLoading = true;

				//Add trace message formatting.
				DetailedTraceTextFormatter formatter = new DetailedTraceTextFormatter();
				_detailedTraceListener.TraceFormatter = formatter;

				//Add writers to the DetailedTraceListener.
				DetailedTraceConsoleWriter consoleWriter = new DetailedTraceConsoleWriter();
				_detailedTraceListener.ConsoleWriter = consoleWriter;

				DetailedTraceMemoryWriter memoryWriter = new DetailedTraceMemoryWriter();
				_detailedTraceListener.MemoryWriter = memoryWriter;

				DetailedTraceFileWriter fileWriter = new DetailedTraceFileWriter();
				_detailedTraceListener.FileWriter = fileWriter;

				_detailedTraceListener.AutoFlush = true;

				// Saving and loading are enabled again only once the formatter and all three
				// writers are attached, and the settings are then loaded into the finished
				// listener.
				_detailedTraceListener.HaltSettingSavingAndLoading = false;
				_detailedTraceListener.LoadSettings();

				//Start monitoring keyboard events for displaying the trace dialog.
				DisplayTraceDialogOnKeyPress(displayTraceDialogOnKeyPress);

				//Add the listener to begin capturing the messages.
				Trace.Listeners.Clear();

				// Clear has just removed every listener, including the default one, so from here
				// on Trace output goes only to this listener.
				Trace.Listeners.Add(_detailedTraceListener);

				s_traceSettingsFileName = null;

				// The settings file is used only when automatic saving is off and the given path
				// names an existing file; otherwise no save or load handlers are attached.
				if ( !saveSettingsAutomatically && !String.IsNullOrEmpty(traceFileLocation) && System.IO.File.Exists(traceFileLocation) )
				{
					s_traceSettingsFileName = traceFileLocation;
					DetailedTraceListener.SaveAllSettings += new EventHandler(SaveTraceSettings);
					DetailedTraceListener.LoadAllSettings += new EventHandler(LoadTraceSettings);
					//Call the event handler directly because we don't start it until here.
					DetailedTraceListener.LoadSettings();
				}
			}
			catch (Exception err)
			{
                _detailedTraceListener = null;
                Trace.WriteLine("Exception: Unable to setup the DetailedTraceListener.  Err=[" + err.ToString() + "]");
				throw;
			}
		}

		public static void DisplayTraceDialogOnKeyPress(bool displayTraceDialog)
		{
			// The class lock stops two concurrent calls from both seeing zero and installing two
			// hooks. Passing false removes an installed hook, and either direction does nothing
			// when already in that state.
			lock(typeof(TraceFormat))
			{
				if (displayTraceDialog)
				{
					//Start monitoring keyboard events for displaying the trace dialog.
					if (s_keyboardHookId == IntPtr.Zero)
					{
						HookKeyboard();
					}
				}
				else
				{
					if (s_keyboardHookId != IntPtr.Zero)
					{
						UnhookKeyboard();
					}
				}
			}
		}

		/// <summary>
		/// With an outer exception A("x") wrapping B("y"), the messages read "x --&gt; y". Each
		/// stack trace is inserted at the front, so the detail holds B's trace and end marker, then
		/// A's, followed by the current call stack. For a null exception the result is "Err=[]"
		/// followed by only the current stack.
		/// </summary>
		public static string GetExceptionDetails(Exception exception)
		{
			StringBuilder exceptionMessages = new StringBuilder(DefaultErrorMessageSize);
			StringBuilder detailedMessages = new StringBuilder(DefaultErrorMessageSize);

			if (exception != null)
			{
				//Walk the Exception's message and stack trace collecting only the messages, 
				//but creating a readable view of the exceptions stack trace.
				for (Exception errorException = exception; errorException != null; errorException = errorException.InnerException)
				{
					if (exceptionMessages.Length != 0)
					{
						exceptionMessages.Append(" --> ");
					}
					exceptionMessages.Append(errorException.Message);

					detailedMessages.Insert(0, errorException.StackTrace + "\r\n--- End of ["
						+ errorException.GetType() + "] inner exception stack trace ---\r\n");
				}
			}

			StackTracer tracer = new StackTracer(true);
			// The stack dump starts at the first frame outside the types in _namespacesToSkip, so
			// frames inside this class are left out.
			int nonMatchingStackFrameIndex = tracer.FindFirstNonMatchingStackFrameIndex(_namespacesToSkip);
			detailedMessages.Append(StackTracer.GetStackTraceString(tracer, nonMatchingStackFrameIndex));

			string exceptionDetails = null;
			if (exception != null)
			{
				exceptionDetails = String.Format(
					"Err=[{0}]\r\n\r\n{1}\r\n\r\n{2}",
					exceptionMessages.ToString(),
					exception.GetType(),
					detailedMessages.ToString()
					);
			}
			else
			{
				exceptionDetails = String.Format(
					"Err=[{0}]\r\n\r\n{1}",
					exceptionMessages.ToString(),
					detailedMessages.ToString()
					);
			}
			return exceptionDetails;
		}

		/// <summary>
		/// The details follow the message after three spaces and are written under the category
		/// "Exception"; unlike Info and Verbose, no switch is checked here.
		/// </summary>
		public static void Exception(string message, Exception exception)
		{
			string exceptionDetails = GetExceptionDetails(exception);

			message = message + "   " + exceptionDetails;

			Trace.WriteLine(message, "Exception");
		}

		/// <summary>
		/// Appends the caller's stack after a blank line and passes the result to Trace.Fail, which
		/// calls Fail on the registered listeners rather than WriteLine.
		/// </summary>
		public static void Fail(string message)
		{
			StackTracer tracer = new StackTracer(true);
			int nonMatchingStackFrameIndex = tracer.FindFirstNonMatchingStackFrameIndex(_namespacesToSkip);
			message = message + "\r\n\r\n" + StackTracer.GetStackTraceString(tracer, nonMatchingStackFrameIndex);
			Trace.Fail(message);
		}


		/// <summary>
		/// Error and Warning write under their own category name without consulting the switch.
		/// </summary>
		public static void Error(string message)
		{
			Trace.WriteLine(message, "Error");

		}

		public static void Warning(string message)
		{
			Trace.WriteLine(message, "Warning");

		}

		/// <summary>
		/// The Info and Verbose overloads test the switch first, so when the level is below theirs
		/// the call writes nothing.
		/// </summary>
		public static void Info(string message, string category)
		{
			if ( s_traceSwitch.TraceInfo )
			{
				Trace.WriteLine(message, category);
			}
		}

		public static void Info(object obj, string category)
		{
			if ( s_traceSwitch.TraceInfo )
			{
				Trace.WriteLine(obj, category);
			}
		}

		public static void Verbose(string message, string category)
		{
			if ( s_traceSwitch.TraceVerbose )
			{
				Trace.WriteLine(message, category);
			}
		}

		public static void Verbose(object obj, string category)
		{
			if ( s_traceSwitch.TraceVerbose )
			{
				Trace.WriteLine(obj, category);
			}
		}

		public static void WriteDataView(DataView view, int columnOutputWidth, string category)
		{
			WriteDataViewIf(true, view, columnOutputWidth, category);
		}

		/// <summary>
		/// The If variants write a header line and then the dump only when the condition is true;
		/// the plain variants pass true.
		/// </summary>
		public static void WriteDataViewIf(bool condition, DataView view, int columnOutputWidth, string category)
		{
			if ( condition )
			{
				Trace.WriteLine("Dumping DataTable...", category);
				OutputDataView(view, columnOutputWidth, category);
			}
		}

		public static void WriteDataTable(DataTable table, int columnOutputWidth, string category)
		{
			WriteDataTableIf(true, table, columnOutputWidth, category);
		}

		public static void WriteDataTableIf(bool condition, DataTable table, int columnOutputWidth, string category)
		{
			if ( condition )
			{
				Trace.WriteLine("Dumping DataTable...", category);
				OutputDataTable(table, columnOutputWidth, category);
			}
		}

		public static void WriteDataSet(DataSet dataSet, int columnOutputWidth, string category)
		{
			WriteDataSetIf(true, dataSet, columnOutputWidth, category);
		}

		public static void WriteDataSetIf(bool condition, DataSet dataSet, int columnOutputWidth, string category)
		{
			if ( condition )
			{
				Trace.WriteLine("Dumping DataSet...", category);
				OutputDataSet(dataSet, columnOutputWidth, category);
			}
		}
		#endregion


		#region Private Methods

		/// <summary>
		/// Rows come from the view, so only rows that pass its filter appear, in its sort order,
		/// and row indexes are positions within the view; the table name, column count and headers
		/// come from the underlying table.
		/// </summary>
		private static void OutputDataView(DataView view, int columnOutputWidth, string category)
		{
			if ( view == null )
			{
				Trace.WriteLine("DataView is null.", category);
				return;
			}

			int rows = view.Count;

			string infoString = String.Format("Table=[{0}]  Columns=[{1}]  Rows=[{2}]",
				view.Table.TableName, view.Table.Columns.Count, rows);
			Trace.WriteLine(infoString, category);

			OutputColumnHeaders(view.Table.Columns, columnOutputWidth, category);

			for ( int rowIndex = 0; rowIndex < rows; rowIndex++ )
			{
				OutputRow(view[rowIndex].Row, rowIndex, columnOutputWidth, category);
			}
		}

		private static void OutputDataTable(DataTable table, int columnOutputWidth, string category)
		{
			if ( table == null )
			{
				Trace.WriteLine("DataTable is null.", category);
				return;
			}

			int rows = table.Rows.Count;

			string infoString = String.Format("Table=[{0}]  Columns=[{1}]  Rows=[{2}]",
				table.TableName, table.Columns.Count, rows);
			Trace.WriteLine(infoString, category);

			OutputColumnHeaders(table.Columns, columnOutputWidth, category);

			for ( int rowIndex = 0; rowIndex < rows; rowIndex++ )
			{
				OutputRow(table.Rows[rowIndex], rowIndex, columnOutputWidth, category);
			}
		}

		/// <summary>
		/// Each table is announced as "[n] of [N]", counting from one, and is then dumped exactly
		/// as WriteDataTable would dump it.
		/// </summary>
		private static void OutputDataSet(DataSet dataSet, int columnOutputWidth, string category)
		{
			if ( dataSet == null )
			{
				Trace.WriteLine("DataSet is null.", category);
				return;
			}

			int tables = dataSet.Tables.Count;

			string infoString = String.Format("DataSet has [{0}] tables.", dataSet.Tables.Count);
			Trace.WriteLine(infoString, category);

			for ( int tableIndex = 0; tableIndex < tables; tableIndex++ )
			{
				Trace.WriteLine("DataSet table [" + (tableIndex + 1) + "] of [" + tables + "].", category);
				OutputDataTable(dataSet.Tables[tableIndex], columnOutputWidth, category);
			}
		}

		/// <summary>
		/// Writes two aligned lines: the column names, then their .NET type names. The first two
		/// cells hold the row index and row state labels, with blank type cells, to match the two
		/// leading cells that OutputRow writes.
		/// </summary>
		private static void OutputColumnHeaders(DataColumnCollection columns, int columnOutputWidth, string category)
		{
			if ( columns == null )
			{
				Trace.WriteLine("DataColumnCollection is null.", category);
				return;
			}

			int columnCount = columns.Count;
			StringBuilder rowHeader = new StringBuilder();
			StringBuilder dataType = new StringBuilder();

			AppendColumnText(rowHeader, "<Row Index>", columnOutputWidth);
			AppendColumnText(dataType,  "", columnOutputWidth);

			AppendColumnText(rowHeader, "<Row State>", columnOutputWidth);
			AppendColumnText(dataType,  "", columnOutputWidth);

			for ( int columnIndex = 0; columnIndex < columnCount; columnIndex++ )
			{
				string columnName = columns[columnIndex].ColumnName;
				string columnDataType = columns[columnIndex].DataType.ToString();
				AppendColumnText(rowHeader, columnName, columnOutputWidth);
				AppendColumnText(dataType, columnDataType, columnOutputWidth);
			}

			Trace.WriteLine(rowHeader.ToString(), category);
			Trace.WriteLine(dataType.ToString(), category);
		}

		private static void OutputRow(DataRow row, int rowIndex, int columnOutputWidth, string category)
		{
			if ( row == null )
			{
				Trace.WriteLine("DataRow is null.", category);
				return;
			}

			int columnCount = row.Table.Columns.Count;
			StringBuilder rowString = new StringBuilder();

			// Current values are read unless the row is deleted; a deleted row has no current
			// version, so its original values are shown instead.
			DataRowVersion dataVersion = DataRowVersion.Current;

			AppendColumnText(rowString, rowIndex.ToString(), columnOutputWidth);

			switch ( row.RowState )
			{
				case DataRowState.Added:
					AppendColumnText(rowString, "ADDED", columnOutputWidth);
					break;
				case DataRowState.Deleted:
					dataVersion = DataRowVersion.Original;
					AppendColumnText(rowString, "DELETED", columnOutputWidth);
					break;
				case DataRowState.Modified:
					AppendColumnText(rowString, "MODIFIED", columnOutputWidth);
					break;
				case DataRowState.Unchanged:
					// Unchanged rows get a blank state cell, so only changed or detached rows
					// stand out.
					AppendColumnText(rowString, "", columnOutputWidth);
					break;
				case DataRowState.Detached:
					AppendColumnText(rowString, "DETACHED", columnOutputWidth);
					break;
				default:
					AppendColumnText(rowString, "UNKNOWN", columnOutputWidth);
					break;
			}

			for ( int columnIndex = 0; columnIndex < columnCount; columnIndex++ )
			{
				// DBNull values print as empty strings, so null cells appear blank.
				string columnValue = row[columnIndex, dataVersion].ToString();
				AppendColumnText(rowString, columnValue, columnOutputWidth);
			}

			Trace.WriteLine(rowString.ToString(), category);
		}

		/// <summary>
		/// Every cell becomes exactly columnOutputWidth characters followed by "|". With width 5,
		/// "ab" becomes "ab   |" and "abcdefg" becomes "abcde|"; a width of 0 leaves only "|". A
		/// negative width makes Substring throw, and columnText must not be null.
		/// </summary>
		private static void AppendColumnText(StringBuilder rowString, string columnText, int columnOutputWidth)
		{
			if ( columnText.Length < columnOutputWidth )
			{
				columnText = columnText.PadRight(columnOutputWidth);
			}

			if ( columnText.Length > columnOutputWidth )
			{
				columnText = columnText.Substring(0, columnOutputWidth);
			}
			rowString.Append(columnText);
			rowString.Append("|");
		}

		/// <summary>
		/// Reads D first and reads the modifier keys only when D is down; either Ctrl and either
		/// Shift must also be down, which gives Ctrl+Shift+D. Each reading reflects the key state
		/// at the time of the call, not the message that triggered the hook.
		/// </summary>
		private static bool AreTraceDialogKeysPressed()
		{
			bool pressed = false;
			int keyPressed = GetAsyncKeyState((int)Key.D);

			if ( (keyPressed & 0x8000) == 0x8000 )
			{
				int lctlPressed = GetAsyncKeyState((int)Key.LeftControl);
				int rctlPressed = GetAsyncKeyState((int)Key.RightControl);
				if ( ((lctlPressed | rctlPressed) & 0x8000) == 0x8000 )
				{
					int lshiftPressed = GetAsyncKeyState((int)Key.LeftShift);
					int rshiftPressed = GetAsyncKeyState((int)Key.RightShift);
					if ( ((lshiftPressed | rshiftPressed) & 0x8000) == 0x8000 )
					{
						pressed = true;
					}
				}
			}
			return pressed;
		}
		#endregion


		#region Trace Setting Load/Save methods

		/// <summary>
		/// FileMode.Create replaces any existing file with the listener's full settings string.
		/// Failures are traced and rethrown, and the writer is closed before its stream, with the
		/// lock released in finally.
		/// </summary>
		private static void SaveTraceSettings(object sender, EventArgs e)
		{
			FileStream traceStream = null;
			StreamWriter traceWriter = null;
			try
			{
				s_traceSettingsReadWriteLock.AcquireReaderLock(TraceSettingsLockTimeout_ms);

				string settingsString = DetailedTraceListener.GetSettings();
				traceStream = new FileStream(s_traceSettingsFileName, FileMode.Create);
				traceWriter = new StreamWriter(traceStream);
				traceWriter.Write(settingsString);
			}
			catch (Exception err)
			{
				Exception("Unable to save the trace settings.", err);
				throw;
			}
			finally
			{
				if (traceWriter != null)
				{
					traceWriter.Close();
				}

				if (traceStream != null)
				{
					traceStream.Close();
				}

				s_traceSettingsReadWriteLock.ReleaseReaderLock();
			}
		}

		/// <summary>
		/// Reads the whole file and hands it to SetSettings. A missing file only logs a warning and
		/// leaves the current settings unchanged; any other error propagates to the caller.
		/// </summary>
		private static void LoadTraceSettings(object sender, EventArgs e)
		{
			FileStream traceStream = null;
			StreamReader traceReader = null;
			try
			{
				s_traceSettingsReadWriteLock.AcquireWriterLock(TraceSettingsLockTimeout_ms);

				traceStream = new FileStream(s_traceSettingsFileName, FileMode.Open);
				traceReader = new StreamReader(traceStream);

				string settingsString = traceReader.ReadToEnd();

				DetailedTraceListener.SetSettings(settingsString);
			}
			catch (FileNotFoundException)
			{
				Warning("The trace settings file [" + s_traceSettingsFileName + "] was not found.");
			}
			finally
			{
				if (traceReader != null)
				{
					traceReader.Close();
				}

				if (traceStream != null)
				{
					traceStream.Close();
				}

				s_traceSettingsReadWriteLock.ReleaseWriterLock();
			}
		}
		#endregion
	}
}
