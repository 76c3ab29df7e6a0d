using System;

namespace AlnoLix.Admin.SnapIn
{
	/// <summary>
	/// ProjectNode EventArgs class
	/// </summary>
	public class ProjectNodeEventArgs : EventArgs
	{
		/// <summary>
		/// Empty string, not null, when the parameterless constructor is used.
		/// </summary>
		string				m_ProjectID = string.Empty;
		ProjectNode         m_oProjectNode = null;
        
		/// <summary>
		/// Default ProjectNodeEventArgsConstructor.
		/// </summary>
		public ProjectNodeEventArgs() 
		{
			m_oProjectNode = null;
			m_ProjectID = string.Empty;
		}

		/// <summary>
		/// ProjectNodeEventArgsConstructor.
		/// </summary>
		/// <param name="oProjectNode">Reference to ProjectNode.</param>
		/// <param name="sProjectID">Project ID.</param>
		public ProjectNodeEventArgs( ProjectNode oProjectNode, string sProjectID) 
		{
			// Stored as given, so null is possible here.
			m_oProjectNode = oProjectNode;
			m_ProjectID = sProjectID;
		}

		/// <summary>
		/// Gets ProjectNode reference.
		/// </summary>
		public ProjectNode ProjectNode 
		{
			get {return m_oProjectNode;}
		}

		/// <summary>
		/// Gets project ID.
		/// </summary>
		public string ProjectID 
		{
			get {return m_ProjectID;}
		}
	}
}
