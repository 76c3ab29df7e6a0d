using System;

using AlnoLix.ServerAPI;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Data of a drag and drop operation of a ProjectSharedString
	/// </summary>
	public class ProjectSharedStringDropData
	{
		ProjectSharedString m_ProjectSharedString;

		/// <summary>
		/// Parameterized Constructor
		/// </summary>
		/// <param name="oProjectSharedString">Dragged ProjectSharedString</param>
		public ProjectSharedStringDropData(ProjectSharedString oProjectSharedString)
		{
			// The constructor rejects null, so both properties can always read the dragged string.
			if (oProjectSharedString == null)
			{
				throw new ArgumentNullException("oProjectSharedString");
			}
			this.m_ProjectSharedString = oProjectSharedString;
		}

		/// <summary>
		/// Dragged ProjectSharedString
		/// </summary>
		public ProjectSharedString ProjectSharedString
		{
			get { return m_ProjectSharedString; }
		}

		/// <summary>
		/// Dragged ProjectSharedString ID
		/// </summary>
		public Guid ProjectSharedStringID
		{
			// Reads the ID live from the held object, so it follows any change made to that
			// object.
			get { return this.m_ProjectSharedString.ID; }
		}
	}
}
