/*
 * Wraps the inherited top-down spread operations in methods that return integer status codes
 * instead of throwing, so a caller checks a number and reads any text through GetLastMessage. A
 * caller begins a spread, spreads cells, then ends it. The first begin also sets up detailed
 * tracing when no listener exists yet, and hooks the listener's save and load events to handlers
 * that write or read an XML settings file. Those handlers share a static reader-writer lock and
 * file name.
 */
using System;
using System.Threading;
using System.IO;


namespace Ixritra.PM.Planning
{
    public class TopDownSpreadInterop
    : TopDownSpread, ITopDownSpreadInterop
    {
 
        public int BeginTopDownSpread(
            string[] dimensions,
            string[] weightMembers,
            int spreadFlags,
            string DSN,
            string schema,
            string user,
            string password,
            string registryInfo,
            double defaultExchangeRate)
        {
            try
            {
                // Setup runs only while the static listener is null, so later begins skip it; the
                // file name is set before the handlers are attached and LoadSettings is called, so
                // they have a path to use.
                if (Ixritra.PM.Diagnostics.TraceFormat.DetailedTraceListener == null)
                {
                    Ixritra.PM.Diagnostics.TraceFormat.SetupTracing(false,false,false,TraceCategory);
                    _traceSettingsFileName = TraceSettingsDefaultFileName;
                    Ixritra.PM.Diagnostics.TraceFormat.DetailedTraceListener.SaveAllSettings += new EventHandler(SaveTraceSettings);
                    Ixritra.PM.Diagnostics.TraceFormat.DetailedTraceListener.LoadAllSettings += new EventHandler(LoadTraceSettings);
                    Ixritra.PM.Diagnostics.TraceFormat.DetailedTraceListener.LoadSettings();
                    Ixritra.PM.Diagnostics.TraceFormat.Info("Detailed tracing started for TopDownSpread.", TraceCategory); 
                }
                base.BeginTopDownSpread( dimensions, weightMembers, spreadFlags, DSN, schema, user, password, registryInfo, defaultExchangeRate);                
                // Success returns 0 and any exception returns 1; the exception itself is discarded
                // here.
                return 0;
            }
            catch (Exception)
            {
                return 1;
            }
        }


        public int SpreadCell(string[] members, double realValue)
        {
            try
            {
                base.SpreadCell(members, realValue);
                return 0;
            }
            catch (Exception e)
            {
                // The match is case-sensitive, so a message containing "not supported" returns 2
                // while one with "Not supported" falls through to 1.
                if (e.Message.IndexOf("not supported") != -1)
                {
                    return 2;
                }
                return 1;
            }
        }

        
        /// <summary>
        /// Returns the inherited Message property, giving callers text that the status codes alone
        /// do not carry.
        /// </summary>
        public string GetLastMessage()
        {
            return Message;
        }
        
        
        public void EndTopDownSpread()
        {            
            // Unlike the other wrappers, this call is not guarded, so exceptions from the base end
            // reach the caller.
            base.EndTopDownSpread();
        }
        
		
		#region Tracing Settings
        
        /// <summary>
        /// Both handlers wait up to 10 seconds for the lock; a timeout makes the acquire call
        /// throw.
        /// </summary>
        private const int TraceSettingsLockTimeout_ms = 10000;
        private static ReaderWriterLock _traceSettingsReadWriteLock = new ReaderWriterLock();
        private const string TraceCategory = "TopDownSpread";
        private const string TraceSettingsDefaultFileName = "DetailedTraceSettings.xml";
        private static string _traceSettingsFileName = null;

        // ================================
        // Saves the trace settings to file
        // ================================
        private void SaveTraceSettings(object sender, EventArgs e)
        {
            FileStream fileStream = null;
            StreamWriter streamWriter = null;
            try
            {
                // Saving only reads the listener's settings, so it takes the shared reader lock;
                // FileMode.Create overwrites any existing file.
                _traceSettingsReadWriteLock.AcquireReaderLock(TraceSettingsLockTimeout_ms);
                string settings = Ixritra.PM.Diagnostics.TraceFormat.DetailedTraceListener.GetSettings();
                fileStream = new FileStream(_traceSettingsFileName,FileMode.Create );
                streamWriter = new StreamWriter (fileStream );
                streamWriter.Write(settings); 
            }
            catch (Exception ex)
            {
                Ixritra.PM.Diagnostics.TraceFormat.Exception("Unable to save the trace settings.",ex); 
                // Rethrows after logging so the code raising the save event still sees the
                // failure.
                throw;
            }
            finally
            {
                if (streamWriter != null)
                {
                    // The writer is closed before the stream so its buffered text is flushed into
                    // the file first.
                    streamWriter.Close();
                }
                
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                _traceSettingsReadWriteLock.ReleaseReaderLock();
            }
        }

        // ================================
        // Loads the trace settings from file
        // ================================
        private void LoadTraceSettings(object sender, EventArgs e)
        {
            FileStream fileStream = null;
            StreamReader streamReader = null;
            try
            {
                // Loading replaces the listener's settings, so it takes the exclusive writer lock,
                // keeping saves from running at the same time.
                _traceSettingsReadWriteLock.AcquireWriterLock(TraceSettingsLockTimeout_ms);
                // FileMode.Open throws FileNotFoundException for a missing file; that case only
                // logs a warning below, while other errors propagate.
                fileStream = new FileStream(_traceSettingsFileName,FileMode.Open);
                streamReader = new StreamReader(fileStream);
                string settings = streamReader.ReadToEnd();
                Ixritra.PM.Diagnostics.TraceFormat.DetailedTraceListener.SetSettings(settings);
            }
            catch (FileNotFoundException)
            {
                //the settings file doesn't exist
                Ixritra.PM.Diagnostics.TraceFormat.Warning("The trace settings file [" + _traceSettingsFileName + "] was not found.");
            }
            finally
            {
                if (streamReader != null)
                {
                    streamReader.Close();
                }
                
                if (fileStream != null)
                {
                    fileStream.Close();
                }
                _traceSettingsReadWriteLock.ReleaseWriterLock();
            }
        }
        
        #endregion
    }
}
