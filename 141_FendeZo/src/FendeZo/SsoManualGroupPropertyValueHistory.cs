using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Data;
using AlnoLix.Tools;
namespace FendeZo
{
	#region SsoManualGroupPropertyValueHistory class
	/// <summary>
	/// History class for table SsoManualGroupPropertyValue.
	/// </summary>
	[Description("SsoManualGroupPropertyValueHistory containing an old version of SsoManualGroupPropertyValue ")]
	[Guid("5ce20c8e-14bd-4e13-bf35-25df5eda46c1"), ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true)] //By the attribute ComVisible(true) can be deactivated the visibility of all class members !!! by setting false.
	public class SsoManualGroupPropertyValueHistory : HistoryBase
	{
		private Guid m_ID;
		private Guid m_IDSsoPropertyDefinition;
		private Guid m_IDCombAuthObj;
		private string m_StringValue;
		private string m_XmlValue;
		private byte[] m_BinaryValue;
		
		/// <summary>
		/// Built only from inside this assembly. The fields keep their default values until
		/// RefreshMember copies a row into them.
		/// </summary>
		internal SsoManualGroupPropertyValueHistory(Root root,DataObjectBase Parent) : base(root,Parent)
		{
		}
		
		/// <summary>
		/// Copies one row into the fields, so the row must carry all six columns. DBNull in the
		/// three value columns becomes null instead of failing the cast.
		/// </summary>
		internal override void RefreshMember(DataRow dr)
		{
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_IDSsoPropertyDefinition = DWConvertion.ToGuid(dr["IDSsoPropertyDefinition"]);
			this.m_IDCombAuthObj = DWConvertion.ToGuid(dr["IDCombAuthObj"]);
			if(!(dr["StringValue"] is System.DBNull))
			{
				this.m_StringValue = (string)dr["StringValue"];
			}
			else
			{
				this.m_StringValue = null;
			}
			if(!(dr["XmlValue"] is System.DBNull))
			{
				this.m_XmlValue = (string)dr["XmlValue"];
			}
			else
			{
				this.m_XmlValue = null;
			}
			if(!(dr["BinaryValue"] is System.DBNull))
			{
				this.m_BinaryValue = (byte[])dr["BinaryValue"];
			}
			else
			{
				this.m_BinaryValue = null;
			}
		}

		
		/// <summary>
		/// ID of the object
		/// </summary>
		public string ID
		{
			// DispId numbers are what late-bound COM clients call by. Keep them fixed when members
			// are added or reordered.
			[Description("ID of the object"), DispId(100)]
			get
			{
	            // When Loaded is false, the first read loads the members. Any failure, load errors
	            // included, reaches COM clients as a COMTreeException.
	            try 
	            {
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					// Guid.ToString() yields the 36-character 8-4-4-4-12 form, for example
					// 5ce20c8e-14bd-4e13-bf35-25df5eda46c1.
					return this.m_ID.ToString();
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}

		/// <summary>
		/// Referenced ID of the user property definition
		/// </summary>
		public string IDSsoPropertyDefinition
		{
			[Description("Referenced ID of the user property definition"), DispId(110)]
			get
			{
	            try 
	            {
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					return this.m_IDSsoPropertyDefinition.ToString();
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}

		/// <summary>
		/// Referenced ID of Sso authentication object
		/// </summary>
		public string IDCombAuthObj
		{
			[Description("Referenced ID of Sso authentication object"), DispId(120)]
			get
			{
	            try 
	            {
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					return this.m_IDCombAuthObj.ToString();
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}

		/// <summary>
		/// String value if property definition is set to string data type, can be null
		/// </summary>
		public string StringValue
		{
			[Description("String value if property definition is set to string data type, can be null"), DispId(130)]
			get
			{
	            try 
	            {
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					// Null when the row held DBNull. This also holds for XmlValue and BinaryValue.
					return this.m_StringValue;
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}

		/// <summary>
		/// Xml if property definition is set to be of xml data type, can be null
		/// </summary>
		public string XmlValue
		{
			[Description("Xml if property definition is set to be of xml data type, can be null"), DispId(140)]
			get
			{
	            try 
	            {
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					return this.m_XmlValue;
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}

		/// <summary>
		/// Binary value, if property definition set to data type binary, can be null
		/// </summary>
		public byte[] BinaryValue
		{
			[Description("Binary value, if property definition set to data type binary, can be null"), DispId(150)]
			get
			{
	            try 
	            {
	                if(!this.Loaded)
	                {
	                    this.GetMembers();
	                }
					// Returns the array held in the field, not a copy, so a caller writing into it
					// changes this object's value.
					return this.m_BinaryValue;
				}
	            catch(Exception ex) {
	                throw new COMTreeException(ex);
	            }
			}
		}
	}
	#endregion
}
