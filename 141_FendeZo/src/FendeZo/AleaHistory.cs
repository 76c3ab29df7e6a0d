/*
 * Exposes one stored Alea history entry to COM clients. RefreshMember copies a DataRow's ID,
 * IDProject, Name, Description and VersionStamp columns into private fields. Each property getter
 * first calls GetMembers when Loaded is false, then returns the cached field. Any exception raised
 * while loading or reading is rethrown wrapped in a COMTreeException.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>Alea history class </summary>
	[Guid("acc2107d-15ab-4ef9-ba14-c7176f9b467b")]
	[ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
	[Description("AleaHistory containing an old version of Alea ")]
	public class AleaHistory : HistoryBase
	{
		private Guid		m_ID;
		private Guid		m_IDProject;
		private string		m_Name;
		private string		m_Description;
		/// <summary>
		/// Created once with IntValue.DefaultValue; RefreshMember then updates this same instance
		/// in place, through Value or SetNull, rather than replacing it.
		/// </summary>
		private IntValue	m_VersionStamp = new IntValue( IntValue.DefaultValue, false);

		internal AleaHistory(Root root, DataObjectBase Parent) : base(root, Parent) {}

		internal override void RefreshMember(DataRow dr)
		{
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDProject = DWConvertion.ToGuid(dr["IDProject"]);
			// Unlike Description and VersionStamp there is no DBNull check here, so a null Name
			// column makes the string cast throw InvalidCastException.
			m_Name = (string)dr["Name"];
			if (!(dr["Description"] is System.DBNull))
				m_Description = (string)dr["Description"];
			else
				m_Description = null;

			// Convert.ToInt32 accepts any numeric column type, so a stored long 7 becomes 7, while
			// a value outside the Int32 range throws OverflowException; DBNull leaves the value
			// marked null instead.
			if (!(dr["VersionStamp"] is System.DBNull))
				m_VersionStamp.Value = Convert.ToInt32(dr["VersionStamp"]);
			else
				m_VersionStamp.SetNull();		
	
		}

        /// <summary>identification</summary>
		[Description("Identification")]
		[DispId(110)]
		public string ID
		{
			get
			{
				try
				{
					// Lazy load on first access; the same Loaded check and COMTreeException
					// wrapping repeat in every getter below.
					if (!Loaded) GetMembers();
					// The ID is returned as the Guid's default hyphenated string form, not as a
					// Guid.
					return m_ID.ToString();
				}
				catch (Exception ex) { throw new COMTreeException(ex);}
			}
		}

        /// <summary>reference id of the project</summary>
		[DispId(120)]
		[Description("Referenced ID of the project")]
		public string IDProject
		{
			get
			{
				try
				{
					if (!Loaded) GetMembers();
					return m_IDProject.ToString();
				}
				catch (Exception ex) { throw new COMTreeException(ex);}
			}
		}

        /// <summary>unique object name</summary>
		[Description("Unique Name of the object within application")]
		[DispId(130)]
		public string Name
		{
			get
			{
				try
				{
					if ( !Loaded ) GetMembers();
					return m_Name;
				}
				catch (Exception ex) { throw new COMTreeException(ex);}
			}
		}

        /// <summary>description of the alea history</summary>
		[Description("Description of the alea database")]
		[DispId(100)]
		public string Description
		{
			get
			{
				try
				{
					if (!Loaded) GetMembers();
					return m_Description;
				}
				catch (Exception ex) { throw new COMTreeException(ex);}
			}
		}

        /// <summary>version</summary>
		[Description("Version identifier of the entry. Managed by the subsystem alea.")]
		[DispId(140)]
		public IntValue VersionStamp
		{
			get
			{
				try
				{
					if (!Loaded)  GetMembers();
					return m_VersionStamp;
				}
				catch (Exception ex) { throw new COMTreeException(ex);}
			}
		}
	}//End public class AleaHistory
}
