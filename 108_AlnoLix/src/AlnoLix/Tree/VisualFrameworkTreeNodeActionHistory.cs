using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;

// automatically generated on 20.06.2013 12:32:37
namespace AlnoLix.Tree
{
	/// <summary>
	/// Class VisualFrameworkTreeNodeActionHistory.
	/// @version Framework Version
	/// @stereotype history
	/// </summary>
	public class VisualFrameworkTreeNodeActionHistory : HistoryBase
	{
		
		/// <summary>
		/// All fields stay Guid.Empty until GetMembers loads the row.
		/// </summary>
		private Guid m_ID = Guid.Empty;
		private Guid m_IDVisualFrameworkAction = Guid.Empty;
		private Guid m_IDVisualFrameworkTreeNode = Guid.Empty;

                /// <summary>
		/// Initializes a new instance of the <see cref="VisualFrameworkTreeNodeActionHistory"/> class.
		/// </summary>
		/// <param name="Parent">The parent.</param>
		internal VisualFrameworkTreeNodeActionHistory(DataObjectBase Parent) : base(Parent){}

		#region Internal Methods

		/// <summary>
		/// Refreshes the member.
		/// </summary>
		/// <param name="dr">The dr.</param>
		internal override void RefreshMember(System.Data.DataRow dr)
		{
			// All three columns must be non-null; there is no DBNull handling.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDVisualFrameworkAction = DWConvertion.ToGuid(dr["IDVisualFrameworkAction"]);
			m_IDVisualFrameworkTreeNode = DWConvertion.ToGuid(dr["IDVisualFrameworkTreeNode"]);
		}

		#endregion Internal Properties and Methods
	
		#region Members Property

                /// <summary>
                /// Gets the ID.
                /// </summary>
                /// <value>The ID.</value>
		public Guid ID
		{
			get
			{
				// The first read of any member loads the whole row.
				if (!Loaded) { GetMembers(); }
				return m_ID;
			}
		}
				
		/// <summary>
                /// Gets the IDVisualFrameworkAction.
		/// </summary>
                /// <value>The IDVisualFrameworkAction.</value>
		public Guid IDVisualFrameworkAction
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDVisualFrameworkAction;
			}
		}
				
		/// <summary>
                /// Gets the IDVisualFrameworkTreeNode.
		/// </summary>
                /// <value>The IDVisualFrameworkTreeNode.</value>
		public Guid IDVisualFrameworkTreeNode
		{
			get
			{
				if (!Loaded) { GetMembers(); }
				return m_IDVisualFrameworkTreeNode;
			}
		}

		#endregion Members Property		
			
		
	}
}
