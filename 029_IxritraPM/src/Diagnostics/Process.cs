using System;
using Ixritra.PM.Diagnostics;

namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// Executes a file (usually a URL or DB file) using the proper executable, determined from the OS.
	/// </summary>
	public class Process
	{
		/// <summary>
		/// Default constructor (unused)
		/// </summary>
		public Process()
		{
		}

		/// <summary>
		/// Opens files that don't require any special extensions or anything.
		/// </summary>
		/// <param name="fileName">The name of the file to be opened.</param>
		public static void Open(string fileName)
		{
			Open(fileName, false);
		}

		/// <summary>
		/// Opens a url or document that is associated with an application on the system.  Adds the
		/// ability to launch a url in a non-Internet Explorer browser (will launch the browser set to
		/// default on the system).
		/// </summary>
		/// <param name="fileName">The url or file to open.</param>
		/// <param name="inBrowserAndOpenInNewBrowser"></param>
        public static void Open( string fileName, bool inBrowserAndOpenInNewBrowser )
		{
			bool shellExecute = true;

			try
			{
				// 如果文件名空异常
				if ( fileName == null )
				{
					throw new ArgumentNullException( "fileName" );
				}

				// 如果字符首字母为HTTP并且在浏览器中打开设置为true
				if ( fileName.ToUpper().StartsWith( "HTTP" ) )
				{

					if ( inBrowserAndOpenInNewBrowser == true )
					{
						// The link goes to this application's own executable instead of the shell,
						// so it opens in the host application.
						shellExecute = false;
					}
				}

                System.Diagnostics.Process process = new System.Diagnostics.Process();

				if ( shellExecute == true )
				{
					process.StartInfo.FileName = fileName;
					process.StartInfo.RedirectStandardOutput = false;
				}
				else
				{
					process.StartInfo.FileName = System.Windows.Forms.Application.ExecutablePath;
					// Any embedded double quote becomes %22 so the whole link stays one quoted
					// argument.
					process.StartInfo.Arguments = "\"" + fileName.Replace( "\"", "%22" ) + "\"";
					process.StartInfo.RedirectStandardOutput = true;

				}

				// Redirecting output above needs UseShellExecute to be false, which only the
				// host-application branch sets.
				process.StartInfo.UseShellExecute = shellExecute;
				process.Start();
			}
			catch ( Exception ex )
			{
				if ( shellExecute == true )
				{
					TraceFormat.Exception( "The system could not open the file [" + fileName + "].", ex );
				}
				else
				{
					TraceFormat.Exception( "The system could not open the file [" + fileName + "] using the application [" + System.Windows.Forms.Application.ExecutablePath + "].", ex );
				}

				// The failure is logged and then rethrown, so callers still see the original
				// exception.
				throw;
			}
		}

		/// <summary>
		/// is open the specified document in the specified host application.
		/// </summary>
		/// <param name="fileName">The url or file to open.</param>
		/// <param name="hostApplicationName">the host app name.</param>
		public static void Open( string fileName, string hostApplicationName )
		{
			// A null file name is ignored here, unlike the other overload, which throws.
			if ( fileName != null )
			{
				try
				{
                    System.Diagnostics.Process process = new System.Diagnostics.Process();
					bool shellExecute = true;

					string appPath = System.Windows.Forms.Application.ExecutablePath;
					TraceFormat.Info( "Opening attachment, file = " + fileName + ", path = " + appPath, "Process" );

					// check logic for using the host application
					if ( ( fileName.ToUpper().StartsWith( "HTTP" ) ) && ( appPath.ToUpper().EndsWith( hostApplicationName.ToUpper() ) ) )
					{
						shellExecute = false;
					}

					if ( shellExecute == true )
					{
						process.StartInfo.FileName = fileName;
						process.StartInfo.UseShellExecute = true;
						process.StartInfo.RedirectStandardOutput = false;
					}
					else
					{
						process.StartInfo.FileName = appPath;
						process.StartInfo.Arguments = "\"" + fileName.Replace( "\"", "%22" ) + "\"";
						process.StartInfo.UseShellExecute = false;
						process.StartInfo.RedirectStandardOutput = true;
					}

					process.Start();
				}
				catch ( Exception ex )
				{
					TraceFormat.Exception("Unable to open file [" + fileName + "]. Path = [" + System.Windows.Forms.Application.ExecutablePath + "].", ex);
					throw;
				}
			}
		}
	}
}
