using QuateTo.Tools;
using ZalneZa.Common.UserInterface.CrashDump;
using System;
using System.Collections;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Collections.Specialized;

namespace QuateTo.Tools
{
	/// <summary>
	/// Representar en klass med egenskaper som gäller vid skapande och inskickande av en krasch dumpfil. Här ingår egenskaper som om användaren är tillåten att bli kontaktad vid eventuella frågor av TORVODEX, användarens namn och epost samt filplatsen där dumpfilen skall sparas.
	/// </summary>
	public class CrashDumpSetting
	{
		/// <summary>
		/// Stays null until one of the CreateCrashDump or CreateCrashDumpFile methods runs. Those
		/// methods store the current process when they are given none.
		/// </summary>
		private Process m_Process;
		private string m_DumpFile;
		private string m_ProgName = string.Empty;
		private string m_Title = string.Empty;
		private string m_Description = string.Empty;
		/// <summary>
		/// Starts as an empty array so Info can read its Length before any dump has been made.
		/// </summary>
		private byte[] m_CrashDump = new byte[0];
		private bool m_AllowToContact;
		private string m_ContactAddress = string.Empty;
		private string m_Fullname = string.Empty;
		private Exception m_Exception;
		private CrashDumpType m_CrashDumpType;
		private string m_Path;
		private string m_DumpFileNameStart;

		private StringCollection m_Files = new StringCollection(); // Extra files to attach to dump with path
		private StringDictionary m_Contents = new StringDictionary(); // Content to attach with name


		public CrashDumpSetting()
		{
		}

		/// <summary>
		/// Metod som ansvarar för att skapa dumpfilen med den process som anges med argumentet "processID".
		/// </summary>
		/// <param name="processID"></param>
		/// <returns></returns>
		public bool CreateCrashDump(int processID, CrashDumpType dumpType)
		{
			// GetProcessById throws for an id with no running process. This catch turns that, or
			// any failure while dumping, into a plain false.
			try
			{
				return CreateCrashDump(Process.GetProcessById(processID), dumpType);
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Metod som ansvarar för att skapa dumpfilen med den process som anges med argumentet "process".
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool CreateCrashDump(Process process, CrashDumpType dumpType)
		{
			m_Process = process;
			// A null process means the calling process dumps itself.
			if (m_Process == null)
			{
				m_Process = Process.GetCurrentProcess();
			}

			m_CrashDumpType = dumpType;

			CrashDump = MiniCrashDump.MiniCreateDump(m_Process, m_CrashDumpType);
			// Success means a dump with at least one byte came back. An empty array counts as
			// failure.
			return ((m_CrashDump != null) && (m_CrashDump.Length > 0));
		}


		/// <summary>
		/// Metod som ansvarar för att skapa dumpfilen med den process som anges med argumentet "process", 
		/// med tillägg av Exception
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool CreateCrashDump(Process process, CrashDumpType dumpType, Exception exception)
		{
			m_Process = process;
			// Storing the exception here makes Info list Exception.txt among the files.
			m_Exception = exception;
			if (m_Process == null)
			{
				m_Process = Process.GetCurrentProcess();
			}

			m_CrashDumpType = dumpType;

			CrashDump = MiniCrashDump.MiniCreateDump(m_Process, m_CrashDumpType, exception);
			return ((m_CrashDump != null) && (m_CrashDump.Length > 0));
		}

		/// <summary>
		/// Metod som ansvarar för att skapa dumpfilen med den process som anges med argumentet "processID".
		/// </summary>
		/// <param name="processID"></param>
		/// <returns></returns>
		public bool CreateCrashDumpFile(int processID, CrashDumpType dumpType)
		{
			try
			{
				return CreateCrashDumpFile(Process.GetProcessById(processID), dumpType);
			}
			catch (Exception)
			{
			}

			return false;
		}

		/// <summary>
		/// Metod som ansvarar för att skapa dumpfilen med den process som anges med argumentet "process".
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool CreateCrashDumpFile(Process process, CrashDumpType dumpType)
		{
			m_Process = process;
			if (m_Process == null)
			{
				m_Process = Process.GetCurrentProcess();
			}

			m_CrashDumpType = dumpType;

			m_DumpFile = MiniCrashDump.MiniCreateDumpFile(m_Process, m_CrashDumpType);
			// Success only means a non-empty file name came back. The file itself is not opened or
			// checked here.
			return ((m_DumpFile != null) && (m_DumpFile.Length > 0));
		}

		/// <summary>
		/// Metod som ansvarar för att skapa dumpfilen med den process som anges med argumentet "process",
		/// med tillägg av Exception
		/// </summary>
		/// <param name="process"></param>
		/// <returns></returns>
		public bool CreateCrashDumpFile(Process process, CrashDumpType dumpType, Exception exception)
		{
			m_Process = process;
			m_Exception = exception;
			if (m_Process == null)
			{
				m_Process = Process.GetCurrentProcess();
			}

			m_CrashDumpType = dumpType;

			m_DumpFile = MiniCrashDump.MiniCreateDumpFile(m_Process, m_CrashDumpType, exception);
			return ((m_DumpFile != null) && (m_DumpFile.Length > 0));
		}

		/// <summary>
		/// Metod som ansvarar för att ta bort den skapade dumpfilen.
		/// </summary>
		public void DeleteCrashDumpFile()
		{
			// Errors while deleting are swallowed. m_DumpFile keeps its value, so CrashDumpFile
			// and Info still name the path afterwards.
			try
			{
				if (m_DumpFile != null && m_DumpFile.Length > 0)
				{
					File.Delete(m_DumpFile);
				}
			}
			catch (Exception)
			{
			}
		}

		/// <summary>
		/// Returnerar en sammanställd information om dumpfilen.
		/// </summary>
		/// <returns></returns>
		public string Info()
		{
			// Builds the plain-text report. Lines end in CRLF and every section is followed by a
			// blank line. Sizes of the text entries are character counts, which equal byte counts
			// only for single-byte text.
			StringBuilder builder = new StringBuilder();

			builder.Append("TORVODEX Error Report: ");
			builder.Append(m_ProgName);
			builder.Append("\r\n");
			builder.Append("\r\n");

			builder.Append("Title: ");
			if (m_Title != null && m_Title.Length > 0)
			{
				builder.Append(m_Title);
			}
			else
			{
				builder.Append("unspecified");
			}
			builder.Append("\r\n");
			builder.Append("\r\n");
			builder.Append("Description: ");
			if (Description != null && Description.Length > 0)
			{
				builder.Append(this.Description);
			}
			else
			{
				builder.Append("unspecified");
			}
			builder.Append("\r\n");
			builder.Append("\r\n");

			builder.Append("Contact: ");
			if (m_AllowToContact)
			{
				builder.Append(" allowed");
			}
			else
			{
				builder.Append(" not allowed");
			}

			builder.Append("\r\n");
			builder.Append("\r\n");

			// Name and e-mail are written only when contact is allowed. Without consent they stay
			// out of the report even if they are set.
			if (m_AllowToContact)
			{
				builder.Append("Full name: ");
				if (m_Fullname != null && m_Fullname.Length > 0)
				{
					builder.Append(m_Fullname);
				}
				else
				{
					builder.Append("unspecified");
				}
				builder.Append("\r\n");
				builder.Append("\r\n");
				builder.Append("E-mail: ");
				if (m_ContactAddress != null && m_ContactAddress.Length > 0)
				{
					builder.Append(m_ContactAddress);
				}
				else
				{
					builder.Append("unspecified");
				}
				builder.Append("\r\n");
				builder.Append("\r\n");
			}

			builder.Append("Files: ");
			builder.Append("\r\n");

			// A dump file takes precedence over the in-memory bytes. If the file cannot be opened,
			// it is still listed, with size "0 Bytes".
			if (m_DumpFile != null)
			{
				long crashFileSize = 0;

				try
				{
					using (FileStream fs = new FileStream(m_DumpFile, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						crashFileSize = fs.Length;
						fs.Close();
					}
				}
				catch (Exception)
				{ }

				builder.Append(string.Format("  {0}: {1}\r\n", "MINICRASHDUMP.dmp", FileSize(crashFileSize)));
			}
			else
			{
				builder.Append(string.Format("  {0}: {1}\r\n", "MINICRASHDUMP.dmp", FileSize(this.m_CrashDump.Length)));
			}

			builder.Append(string.Format("  {0}: {1}\r\n", "Environment.txt", FileSize(DumpHelper.GetEnvironmentInfo().Length)));
			builder.Append(string.Format("  {0}: {1}\r\n", "Process.txt", FileSize(DumpHelper.GetProcessInfo(Process).Length)));
			if (m_Exception != null)
			{
				builder.Append(string.Format("  {0}: {1}\r\n", "Exception.txt", FileSize(DumpHelper.GetExceptionDump(this.m_Exception).Length)));
			}

			// An attached file that cannot be opened is left out of the list entirely, rather than
			// shown with size zero.
			for (int i = 0; i < Files.Count; i++)
			{
				try
				{
					long fileSize = 0;
					using (FileStream fs = new FileStream(Files[i], FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					{
						fileSize = fs.Length;
						fs.Close();
					}
					builder.Append(string.Format("  {0}: {1}\r\n", Files[i], FileSize(fileSize)));
				}
				catch (Exception)
				{ }
			}

			// StringDictionary stores its keys in lower case, so content names appear lower-cased
			// here.
			foreach (DictionaryEntry de in Contents)
			{
				builder.Append(string.Format("  {0}: {1}\r\n", de.Key.ToString(), FileSize(de.Value.ToString().Length)));
			}

			return builder.ToString();
		}

		/// <summary>
		/// Uses binary units with one decimal. For example, 1023 gives "1023 Bytes", 1536 gives
		/// "1.5 KBytes" and 1048576 gives "1.0 MBytes". The decimal separator follows the current
		/// culture.
		/// </summary>
		private string FileSize(long fileSize)
		{
			string strRetVal = string.Empty;

			if (fileSize < 1024)
			{
				strRetVal = fileSize.ToString() + " Bytes";
			}
			else if (fileSize < 1024 * 1024)
			{
				double dKBytes = ((double)fileSize) / 1024;
				strRetVal = dKBytes.ToString("0.0") + " KBytes";
			}
			else if (fileSize < 1024 * 1024 * 1024)
			{
				double dMBytes = ((double)fileSize) / 1024 / 1024;
				strRetVal = dMBytes.ToString("0.0") + " MBytes";
			}
			else
			{
				double dGBytes = ((double)fileSize) / 1024 / 1024 / 1024;
				strRetVal = dGBytes.ToString("0.0") + " GBytes";
			}

			return strRetVal;
		}

		/// <summary>
		/// Egenskap som returnerar eller anger programmets namn/version.
		/// </summary>
		public string ProgramName
		{
			get { return m_ProgName; }
			set { m_ProgName = value; }
		}

		/// <summary>
		/// Egenskap som returnerar eller anger en hur exception/fel skall rubriceras.
		/// </summary>
		public string Title
		{
			get { return m_Title; }
			set { m_Title = value; }
		}

		/// <summary>
		/// Egenskap som returnerar eller anger var crashdumpen ska sparas.
		/// </summary>
		public string Path
		{
			get { return m_Path; }
			set { m_Path = value; }
		}

		/// <summary>
		/// Egenskap som returnerar eller anger hur början av filnamnet ska bestämmas.
		/// </summary>
		public string DumpFileNameStart
		{
			get { return m_DumpFileNameStart; }
			set { m_DumpFileNameStart = value; }
		}

		/// <summary>
		/// Egenskap som anger eller returnerar crashdumpets innehåll.
		/// </summary>
		public byte[] CrashDump
		{
			get { return m_CrashDump; }
			// Null is replaced by an empty array, so readers of CrashDump can always take Length.
			set
			{
				m_CrashDump = value;
				if (m_CrashDump == null)
				{
					m_CrashDump = new byte[0];
				}
			}
		}

		/// <summary>
		/// Egenskap som returnerar filnamnet på crashdump-filen.
		/// </summary>
		public string CrashDumpFile
		{
			get { return this.m_DumpFile; }
		}

		/// <summary>
		/// Egenskap som anger en beskrivning av det inträffande felet.
		/// </summary>
		public string Description
		{
			get { return m_Description; }
			set { m_Description = value; }
		}

		/// <summary>
		/// Egenskap som anger eller returnerar Boolean-värde om användaren tillåter eller ej att bli kontaktad av TORVODEX.
		/// </summary>
		public bool AllowToContact
		{
			get { return m_AllowToContact; }
			set { m_AllowToContact = value; }
		}

		/// <summary>
		/// Egenskap som anger eller returnerar epostadress till användaren.
		/// </summary>
		public string ContactAddress
		{
			get { return m_ContactAddress; }
			set { m_ContactAddress = value; }
		}

		/// <summary>
		/// Egenskap som anger eller returnerar användarens fullständiga namn.
		/// </summary>
		public string Fullname
		{
			get { return m_Fullname; }
			set { m_Fullname = value; }
		}

		/// <summary>
		/// Egenskap som returnerar processen som (kommer att) kraschat.
		/// </summary>
		public Process Process
		{
			get { return m_Process; }
		}

		/// <summary>
		/// Egenskap som returnerar enum-värde på dumpfiltyp.
		/// </summary>
		public CrashDumpType CrashDumpType
		{
			get { return m_CrashDumpType; }
		}

		/// <summary>
		/// Egenskap som returnerar filer som läggs till.
		/// </summary>
		public StringCollection Files
		{
			// Returns the live collection. Adding to it directly has the same effect as AddFile.
			get { return m_Files; }
		}

		/// <summary>
		/// Metod som ansvarar för att lägga till filer som bifogas felmeddelandet.
		/// </summary>
		/// <param name="path"></param>
		public void AddFile(string path)
		{
			m_Files.Add(path);
		}

		/// <summary>
		/// Egenskap som lagrar dictionary som returnerar innehåll som läggs till.
		/// </summary>
		public StringDictionary Contents
		{
			get { return m_Contents; }
		}

		/// <summary>
		/// Egenskap som anger eller returnerar exception.
		/// </summary>
		public Exception Exception
		{
			get { return m_Exception; }
			set
			{
				m_Exception = value;
			}
		}
	}
}
