#pragma warning disable 1591
using System;
using System.Data;
using System.Data.Common;
using System.ComponentModel;
using System.Runtime.InteropServices;
using AlnoLix.Tools;
using AlnoLix.Tools.Log;

using AlnoLix.ServerAPI;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix_ComTree60
{
	/// <summary>
	/// PermissionHistory containing an old version of Permission 
	/// </summary>
	[Guid("cbbdc436-4e51-4466-aeba-dfd477744bb6")]
	[Description("PermissionHistory containing an old version of Permission ")]
	[ComVisible(true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class PermissionHistory: HistoryBase
	{
		#region internal member variables

		private System.Guid m_ID;
		private System.Guid m_Type;
		private string m_Name;
		private string m_Description;
		private string m_XMLDefinition;
		private System.Guid	m_IDXMLDefinition;

		#endregion internal member variables

		#region contructor

		/// <summary>
		/// 
		/// </summary>
		/// <param name="root"></param>
		/// <param name="Parent"></param>
		internal PermissionHistory(Root root, DataObjectBase Parent): base(root, Parent)
		{
		}
		#endregion contructor

		#region internal methods

		internal override void RefreshMember(DataRow dr)
		{
			// Name is cast directly, so a DBNull Name throws InvalidCastException. The nullable
			// columns below map DBNull to null or Guid.Empty.
			m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
			m_Type = AlnoLix.Tools.DWConvertion.ToGuid(dr["Type"]);
			m_Name = (String)dr["Name"];
			if (!(dr["Description"] is DBNull))
				m_Description = (String)dr["Description"];
			else
				m_Description = null;
			if (!(dr["XMLDefinition"] is DBNull))
				m_XMLDefinition = (String)dr["XMLDefinition"];
			else
				m_XMLDefinition = null;
			// A missing blob reference reads back through IDXMLDefinition as the string form of
			// Guid.Empty, not null.
			if (!(dr["IDXMLDefinition"] is DBNull))
				m_IDXMLDefinition = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDXMLDefinition"]);
			else
				m_IDXMLDefinition = System.Guid.Empty;
			
		}
		#endregion internal methods
		#region member properties

		/// <summary>
		/// ID of the object
		/// </summary>
		[DispId(120)]
		[Description("ID of the object")]
		public string ID {
			get {
				try {
					// Members are read from the history row only on the first access. Every
					// property getter repeats this check, so any of them may trigger the load.
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}
					return m_ID.ToString();

				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion member properties
		#region Type reference

		/// <summary>
		/// Memberproperty Type is the Id of object SsoPermissionType
		/// </summary>
		[DispId(130)]
		[Description("Referenced ID of Type for the permission")]
		public string Type {
			get {
				try {
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}

					return m_Type.ToString();
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion
		#region member properties
		/// <summary>
		/// Unique Name of the permission
		/// </summary>
		[DispId(100)]
		[Description("Unique Name of the permission")]
		public string Name {
			get {
				try {
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}

					return m_Name;
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		/// <summary>
		/// Description of a permission definition
		/// </summary>
		[DispId(110)]
		[Description("Description of a permission definition")]
		public string Description {
			get {
				try {
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}

					return m_Description;
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		/// <summary>
		/// XML document containing the language specific display names and the value range
		/// </summary>
		[DispId(140)]
		[Description("XML document containing the language specific display names and the value range")]
		public string XMLDefinition {
			get {
				try {
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}

					return m_XMLDefinition;
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion
		#region XMLDefinition reference

		/// <summary>
		/// Memberproperty XMLDefinition is the Id of object Blob
		/// </summary>
		[DispId(150)]
		[Description("Referenced ID of the XML definition")]
		public string IDXMLDefinition {
			get {
				try {
					if (!Loaded)
					{	 // we want to get the object from the rule , which is created in its constructor
						GetMembers();
					}

					return m_IDXMLDefinition.ToString();
				}
				catch (Exception ex) {
					throw new COMTreeException(ex);
				}
			}
		}
		#endregion

		/// <summary>
		/// return the Properties collection
		/// </summary>
		[Description("return the Properties collection")]
		public PropertiesHistory Properties
		{
			get{
				try
				{
					// A new collection is built on each read. It is tied to the parent and to this
					// entry's StampVersion, so the properties match this historical version.
					PropertiesHistory coll=new PropertiesHistory(this.Root());
					coll.Init(this.Parent(),this.StampVersion);	
					return coll;
				}
				catch(Exception ex)
				{
					throw new COMTreeException(ex);
				}
			}
		}


	}
}
