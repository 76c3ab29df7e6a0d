namespace EvroLix.WebConfiguration.Configuration
{
	/// <summary>
	///Represents a web site in IIS.
	/// </summary>
	public class WebSite
	{
		private string m_strComment = "";
		private string m_strAdsiID = "";
	
		/// <summary>
		///Initializes a new isntance of this object.
		/// </summary>
		/// <param name="displayName">The display name of the web site.</param>
		/// <param name="adsiID">The ADSI ID.</param>
		public WebSite( string displayName, string adsiID )
		{
			// The display name is exposed as Comment. Both values are kept exactly as given, with
			// no check for null or empty.
			m_strComment = displayName;
			m_strAdsiID = adsiID;
		}
		/// <summary>
		///Gets the web site's display name.
		/// </summary>
		public string Comment
		{
			get
			{
				return m_strComment;
			}
		}
		/// <summary>
		///Gets the web site's ADSI id.
		/// </summary>
		public string AdsiID
		{
			get
			{
				return m_strAdsiID;
			}
		}
	}
}
