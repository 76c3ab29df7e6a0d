using System;
using System.Data;
using System.Runtime.InteropServices;
using System.ComponentModel;

namespace FendeZo
{
	/// <summary>
	/// COM clients bind to this class through an AutoDual interface, so the DispIds below must stay
	/// stable. The object is a read-only snapshot filled from one history row.
	/// </summary>
	[
	Guid("efc57871-5e59-4b93-b607-f1227223c207"),
	Description("XMLTypeHistory containing an old version of XMLType "),
	ClassInterface(ClassInterfaceType.AutoDual),
	ComVisible(true)
	]
	public class XMLTypeHistory : HistoryBase
	{
		#region Members

		private Guid m_ID;
		private string m_Name;
		private string m_Version;
		private string m_Description;
		private string m_XSD;
		private string m_DefaultXML;

		#endregion Members

        #region Constructors
        
        internal XMLTypeHistory(Root root, DataObjectBase Parent) : base(root, Parent)
		{
		}

		#endregion Constructors

        #region Methods

        /// <summary>
        /// Name, Version and XSD are cast directly, so a DBNull in those columns throws
        /// InvalidCastException. Only Description and DefaultXML map DBNull to null.
        /// </summary>
        internal override void RefreshMember(DataRow dr)
		{
			// Getting ID
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			// Getting Name
			m_Name = (string)dr["Name"];
			// Getting Version
			m_Version = (string)dr["Version"];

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
			// Getting XSD
			m_XSD = (string)dr["XSD"];

			// Getting DefaultXML
			if ((dr["DefaultXML"] is System.DBNull) == false)
			{
				m_DefaultXML = (string)dr["DefaultXML"];
			}
			else
			{
				// Set object propert to null
				m_DefaultXML = null;
			}
		}

        #endregion Methods

		#region Properties

		/// <summary>
		/// The Guid is returned in the default "D" format, for example
		/// "efc57871-5e59-4b93-b607-f1227223c207".
		/// </summary>
		[
		DispId(100),
		Description("ID of the XML definition")
		]
		public string ID
		{
			get
			{
				// Every getter loads the row on first access. Any failure, including one in
				// GetMembers, is rethrown as COMTreeException so COM callers see a single
				// exception type.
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
		Description("name of the XML type, unique together with version")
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
		Description("version information ")
		]
		public string Version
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
					return(m_Version);
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		[
		DispId(130),
		Description("Description of the XML type")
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

		[
		DispId(140),
		Description("The XSD definition to check the XML structure")
		]
		public string XSD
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
					return(m_XSD);
				}
				catch (Exception e)
				{
					throw new COMTreeException(e);
				}
			}
		}

		[
		DispId(150),
		Description("Default Xml value")
		]
		public string DefaultXML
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
					return(m_DefaultXML);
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
