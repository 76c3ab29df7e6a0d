using System;
using System.Data;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;

namespace FendeZo
{
	/// <summary>
    /// SsoCustomUserManualGroupHistory containing an old version of SsoCustomUserManualGroup 
	/// </summary>
    [ClassInterface(ClassInterfaceType.AutoDual)]
	[Guid("c8f319f0-5ce8-4ad1-a513-cfb366a6b5ee")]
    [Description("SsoCustomUserManualGroupHistory containing an old version of SsoCustomUserManualGroup ")]
    [ComVisible(true)]
	public class SsoCustomUserManualGroupHistory:HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDCustomUser;
		private Guid m_IDManualGroup;

		/// <summary>
		/// Only getters are exposed, so a history entry is read-only. Its members are filled by
		/// RefreshMember through GetMembers.
		/// </summary>
		internal SsoCustomUserManualGroupHistory(Root root, DataObjectBase Parent)
			: base(root, Parent)
		{
		}

		internal override void RefreshMember(DataRow dr)
		{
			// Unlike the live value class, the row cells go straight to the converter without
			// ToString.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_IDCustomUser = DWConvertion.ToGuid(dr["IDCustomUser"]);
			m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
		}

		#region Class Properties

        /// <summary>
        /// Generally read-only reference of the ID
        /// </summary>
        /// <remarks>
        /// The property (readonly) will return the global unique ID of the object.
        /// It is used for generic methods and for the object administration in the global 
        /// provision tree.
        /// </remarks>
        [DispId(100)]
        [Description("ID of the object")]
        public string ID
        {
            get
            {
                try
                {
                    // Members are loaded on the first read of any property, so the properties may
                    // be read in any order.
                    if (!Loaded)
                        GetMembers();
                    return m_ID.ToString();
                }
                catch (Exception ex)
                {
                    // Failures, including those from GetMembers, reach COM callers as
                    // COMTreeException.
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        /// Referenced Windows User object
        /// </summary>
        [DispId(110)]
        [Description("Referenced ID of the windows user")]
        public string IDCustomUser
        {
            get
            {
                try
                {
                    if (!Loaded)
                        GetMembers();
                    // The key is returned in the default Guid string form, the same as ID.
                    return m_IDCustomUser.ToString();
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

        /// <summary>
        /// Referenced Manual Group object
        /// </summary>
        [DispId(120)]
        [Description("Referenced ID of the manual group")]
        public string IDManualGroup
        {
            get
            {
                try
                {
                    if (!Loaded)
                        GetMembers();
                    return m_IDManualGroup.ToString();
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }
            }
        }

		#endregion
	}

}
