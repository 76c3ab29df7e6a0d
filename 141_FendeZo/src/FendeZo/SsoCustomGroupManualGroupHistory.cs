/*
 * Holds one earlier version of a row that links a custom group to a manual group as three Guids:
 * its own ID and the two referenced IDs. RefreshMember fills the fields from a DataRow. Each
 * COM-visible getter first calls GetMembers while Loaded is false, then returns the field as a
 * string. Any error while loading or reading is rethrown as COMTreeException.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;
using AlnoLix.Tools;
namespace FendeZo
{
	#region SsoCustomGroupManualGroupHistory class
	/// <summary>
	/// History class for table SsoCustomGroupManualGroup.
	/// </summary>
	[Description("SsoCustomGroupManualGroupHistory containing an old version of SsoCustomGroupManualGroup ")]
	[Guid("e7cc41ca-9c66-4f8d-9344-ba3a0e6e3c88"), ComVisible(true), ClassInterface(ClassInterfaceType.AutoDual)] //By the attribute ComVisible(true) can be deactivated the visibility of all class members !!! by setting false. 
	public class SsoCustomGroupManualGroupHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDCustomGroup;
		private Guid m_IDManualGroup;
		
		internal SsoCustomGroupManualGroupHistory(Root root,DataObjectBase Parent) : base(root,Parent)
		{
		}
		
		/// <summary>
		/// Only this method writes the three fields; the getters never read the row themselves.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDCustomGroup = DWConvertion.ToGuid(dr["IDCustomGroup"]);
			this.m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
		}

		
		/// <summary>
		/// ID of the object
		/// </summary>
		public string ID
		{
			[DispId(100), Description("ID of the object")]
			get
			{
	            try 
	            {
	                // This is a lazy load: GetMembers runs before the first field read while
	                // Loaded is still false.
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					// Guid.ToString() gives the 36-character hyphenated form, so callers get text
					// rather than a Guid.
					return this.m_ID.ToString();
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}

		/// <summary>
		/// Referenced ID of the custom group
		/// </summary>
		public string IDCustomGroup
		{
			[Description("Referenced ID of the custom group"), DispId(110)]
			get
			{
	            try 
	            {
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					return this.m_IDCustomGroup.ToString();
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}

		/// <summary>
		/// Referenced ID of the manual group
		/// </summary>
		public string IDManualGroup
		{
			[Description("Referenced ID of the manual group"), DispId(120)]
			get
			{
	            try 
	            {
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					return this.m_IDManualGroup.ToString();
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}
	}
	#endregion
}
