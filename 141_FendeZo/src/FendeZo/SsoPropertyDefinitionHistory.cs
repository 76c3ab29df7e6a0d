using System;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FendeZo
{
	/// <summary>
	/// A read-only snapshot of one property definition row, exposed to COM with the same fixed
	/// DispIds as the current definition.
	/// </summary>
	[
	Guid("6e6641ff-5179-422b-9fe1-ab542c4a4e93"),
	Description("SsoPropertyDefinitionHistory containing an old version of SsoPropertyDefinition "),
	ClassInterface(ClassInterfaceType.AutoDual),
	ComVisible(true)
	]
	public class SsoPropertyDefinitionHistory : HistoryBase
	{
		#region Members

		private Guid m_ID;
		private string m_Name;
		private string m_Description;
		private Guid m_IDSsoPropertyDefinitionSet;
		private Guid m_IDSsoPropertyDataType;

		#endregion Members

        #region Constructors
        
        internal SsoPropertyDefinitionHistory(Root root, DataObjectBase Parent) : base(root, Parent)
		{
		}

		#endregion Constructors

        #region Methods

        /// <summary>
        /// Name is cast directly, so a DBNull there throws. Only Description may be null. The two
        /// reference columns go through ToGuid like ID.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
		{
			// Getting ID
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			// Getting Name
			m_Name = (string)dr["Name"];

			// Getting Description
			if ((dr["Description"] is System.DBNull) == false)
			{
				m_Description = (string)dr["Description"];
			}
			else
			{
				// Set object propert to null
				m_Description = null;
			}
			// Getting IDSsoPropertyDefinitionSet
			m_IDSsoPropertyDefinitionSet = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSsoPropertyDefinitionSet"]);
			// Getting IDSsoPropertyDataType
			m_IDSsoPropertyDataType = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDSsoPropertyDataType"]);
		}

        #endregion Methods

		#region Properties

		[
		DispId(100),
		Description("ID of the object")
		]
		public string ID
		{
			get
			{
				// The members are loaded lazily on the first property read, and every failure is
				// wrapped in COMTreeException for COM callers.
				try
				{
					// Load members if neccessary
					if (Loaded == false)
					{
						// Get object members
						GetMembers();
					}
					// Return member varible
					return(m_ID.ToString());
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		[
		DispId(110),
		Description("Unique name within the property definition set")
		]
		public string Name
		{
			get
			{
				try
				{
					// Load members if neccessary
					if (Loaded == false)
					{
						// Get object members
						GetMembers();
					}
					// Return member varible
					return(m_Name);
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		[
		DispId(120),
		Description("Description of the user property definition")
		]
		public string Description
		{
			get
			{
				try
				{
					// Load members if neccessary
					if (Loaded == false)
					{
						// Get object members
						GetMembers();
					}
					// Return member varible
					return(m_Description);
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		/// <summary>
		/// The references are kept as Guid and handed out as strings, so callers get an ID, not the
		/// referenced object.
		/// </summary>
		[
		DispId(130),
		Description("Referenced ID of the user property definition set")
		]
		public string IDSsoPropertyDefinitionSet
		{
			get
			{
				try
				{
					// Load members if neccessary
					if (Loaded == false)
					{
						// Get object members
						GetMembers();
					}
					// Return member varible
					return(m_IDSsoPropertyDefinitionSet.ToString());
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		[
		DispId(140),
		Description("")
		]
		public string IDSsoPropertyDataType
		{
			get
			{
				try
				{
					// Load members if neccessary
					if (Loaded == false)
					{
						// Get object members
						GetMembers();
					}
					// Return member varible
					return(m_IDSsoPropertyDataType.ToString());
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		#endregion Properties
	}

}
