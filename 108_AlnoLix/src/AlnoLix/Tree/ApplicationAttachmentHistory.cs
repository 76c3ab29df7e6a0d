/*
 * Holds one read-only history record of an application attachment: three Guid keys plus a
 * description and a definition text, copied out of a DataRow by RefreshMember. Each public getter
 * first calls the inherited GetMembers whenever Loaded is false, then returns the stored field, so
 * callers never read the fields without that load step being tried.
 */
#region

using System;
using System.Data;
using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using AlnoLix.Tree;

#endregion

namespace AlnoLix.Tree
{
	/// <summary>An instance of a ApplicationAttachment history object.</summary> 
	public class ApplicationAttachmentHistory : HistoryBase
	{
		#region Members

		private Guid m_ID;
		private Guid m_IDApplicationBookingStore;
		private Guid m_IDApplicationObject;
		private string m_Description;
		private string m_Definition;

		#endregion

		#region Constructors

		/// <summary>
		/// Only hands Parent to the base class; until RefreshMember runs, the Guid fields stay
		/// Guid.Empty and both strings stay null.
		/// </summary>
		internal ApplicationAttachmentHistory(DataObjectBase Parent) : base(Parent)
		{
		}

		#endregion

		#region Internal

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDApplicationBookingStore = DWConvertion.ToGuid(dr["IDApplicationBookingStore"]);
			m_IDApplicationObject = DWConvertion.ToGuid(dr["IDApplicationObject"]);
			// Description may be DBNull in the row and is then kept as null, so callers must
			// expect a null Description.
			if (!(dr["Description"] is DBNull))
				m_Description = (string) (dr["Description"]);
			else
				m_Description = null;
			// Definition has no DBNull check, so the row must hold a string here; a DBNull value
			// makes this cast throw.
			m_Definition = (string) (dr["Definition"]);
		}

		#endregion

		#region Public

		/// <summary>Gets the ID-property </summary> 
		public Guid ID
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_ID;
			}
		}

		/// <summary>Gets  the IDApplicationBookingStore-property </summary> 
		public Guid IDApplicationBookingStore
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDApplicationBookingStore;
			}
		}

		/// <summary>Gets  the IDApplicationObject-property </summary> 
		public Guid IDApplicationObject
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_IDApplicationObject;
			}
		}

		/// <summary>Gets the Description-property </summary> 
		public string Description
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_Description;
			}
		}

		/// <summary>Gets the Definition-property </summary> 
		public string Definition
		{
			get
			{
				if (!Loaded)
					GetMembers();
				return m_Definition;
			}
		}

		#endregion
	}
}
