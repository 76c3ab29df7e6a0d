using System.Collections.Generic;

namespace EvroLix.WebConfiguration
{
	/// <summary>
	///This class represents the result we get when a user logs into COS
	///</summary>
	public class CosInfo
	{
		public CosInfo()
		{
		}

		///<summary>Gets or sets the COS ticket.</summary>
		public string Ticket
		{
			get
			{
				return m_strTicket;
			}
			set
			{
				m_strTicket = value;
			}
		}

		///<summary>
		///Returns the collection of projects.
		///</summary>
		public List<CosProject> Projects
		{
			get
			{
				// Returns the live list, so callers add projects in place. There is no setter, so
				// this is never null.
				return m_refProjectCollection;
			}
		}

		///<summary>
		///COS ticket.
		///</summary>
		string m_strTicket = "";
		///<summary>
		///COS projects.
		///</summary>
		List<CosProject> m_refProjectCollection = new List<CosProject>();

	}
}
