/*
 * Holds one log entry and formats it as one tab-separated line. The full constructor stamps the
 * local time and replaces a null machine, user or message with empty text. It also strips trailing
 * line breaks so the formatted line ends only in its own CRLF.
 */
using System;
using AlnoLix.LogAPI;

namespace ZalneZa.Repository.OldClient.Log {
	[Serializable()]
	public class LogObject : ILogObject {
		public LogObject() {
		}
		public LogObject(string machine, string processName, int processId, string user, int id, bool idSuffix, LogLevelType level, String message) {
            MachineName = (machine != null) ? machine : string.Empty;
            UserName = (user != null) ? user : string.Empty;
            // The process name is stored as given, so null stays null.
            ProcessName = processName;
            ProcessID = processId;
            DateTime = DateTime.Now;
            ID = id;
            IDSuffix = idSuffix;
            Level = level;
            Message = (message != null) ? message : string.Empty;
			// Remove trailing line break from text
			var m = Message.TrimEnd('\n');
			Message = m.TrimEnd('\r');
		}

		public string MachineName { get; set; }
		public string UserName { get; set; }
		public string ProcessName { get; set; }
		public int ProcessID { get; set; }
		public DateTime DateTime { get; set; }
		public int ID { get; set; }
		public bool IDSuffix { get; set; }
		public LogLevelType Level { get; set; }
		public string Message { get; set; }

		public override string ToString() {
			// ProcessID comes before ProcessName, giving for example "Process=1234(app)". IDSuffix
			// adds "*" after the ID, as in "ID=5*".
			return string.Format("{0}\tUser={1}\tProcess={2}({3})\tID={4}{5}\t{6}\tLevel={7}\t{8}\r\n",
				this.MachineName,
				this.UserName,
				this.ProcessID, this.ProcessName,
				this.ID, this.IDSuffix ? "*" : string.Empty,
                this.DateTime.ToString("dd.MM.yyyy HH:mm:ss.fff"),
				this.Level,
				this.Message
			);
		}
	}
}
