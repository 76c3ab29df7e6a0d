namespace SolviTix.Common.ImportExport
{
	/// <summary>Represents a object with progress data.</summary>
	/// <version>6.0</version>
	public class ProgressEventArgs : System.EventArgs
	{
		#region Fields
		/// <summary>
		/// Stays null when the parameterless constructor is used and Message is never set.
		/// </summary>
		private string m_message;
		#endregion Fields
		#region Constructor
		/// <summary>Constructor for ProgressEventArgs.</summary>
		/// <version>6.0</version>
		public ProgressEventArgs ()
		{
		}
		/// <summary>Constructor for ProgressEventArgs</summary>
		/// <param name="message">THe message to assign to this instance.</param>
		/// <version>6.0</version>
		public ProgressEventArgs ( string message )
			: this()
		{
			// The message is stored as given; null and empty are accepted.
			m_message = message;
		}
		#endregion Constructor

		#region Properties
		/// <summary>Gets or sets a value containing a message.</summary>
		/// <value>A string containing a message.</value>
		/// <version>6.0</version>
		public string Message
		{
			get
			{
				return m_message;
			}
			set
			{
				m_message = value;
			}
		}
		#endregion Properties
	}
}
