using System;
using System.Collections;

namespace AlnoLix.Controls
{
	/// <summary>
	/// Event handler of the edited sharedString Guid
	/// </summary>
	public class SharedStringCollectionEditedEventArgs : EventArgs
	{
		Guid m_SharedStringEditedGuid = new Guid();
        ArrayList m_SharedStringEditedGuids = new ArrayList();

		/// <summary>
		/// Default Constructor
		/// </summary>
		public SharedStringCollectionEditedEventArgs()
		{
		}

		/// <summary>
		/// Parameterized Constructor with edited guid
		/// </summary>
		/// <param name="oEditedGuid">SharedString Guid</param>
		public SharedStringCollectionEditedEventArgs(Guid oEditedGuid)
		{
			// The single guid is also put in the list, so handlers may read either
			// EditedSharedStringID or EditedSharedStringIDs.
			this.m_SharedStringEditedGuid = oEditedGuid;
			this.m_SharedStringEditedGuids.Add(oEditedGuid);
		}

		/// <summary>
		/// Parameterized Constructor with edited guids 
		/// </summary>
		/// <param name="oEditedGuids">List of edited SharedString Guids</param>
		public SharedStringCollectionEditedEventArgs(ArrayList oEditedGuids)
		{
			// A null list leaves the empty default list, so EditedSharedStringIDs is never null;
			// EditedSharedStringID stays Guid.Empty with this constructor.
			if (oEditedGuids != null)
			{
				this.m_SharedStringEditedGuids = oEditedGuids;
			}
		}

		/// <summary>
		/// List of edited sharedString Guids 
		/// </summary>
        public ArrayList EditedSharedStringIDs
		{
			get { return m_SharedStringEditedGuids; }
		}

		/// <summary>
		/// Edited SharedString Guid
		/// </summary>
		public Guid EditedSharedStringID
		{
			get { return m_SharedStringEditedGuid; }
		}
	}
}
