/*
 * Describes one recorded version of a provider entry, including its assembly bytes and a version
 * ID. Getters load all fields together on first access through the base GetMembers and
 * RefreshMember.
 */
using System;
using System.Data;



using AlnoLix.Tools;

namespace AlnoLix.Tree {
	public class SsoProviderEntryHistory  : HistoryBase {
		private Guid m_ID;
		private Guid m_SSOType;
		private string m_Path;
		private string m_Version;
		/// <summary>
		/// Holds raw bytes from the row. The getter returns this same array, so a caller that
		/// changes it also changes what later reads see.
		/// </summary>
		private byte[] m_Assembly;
		private string m_Parameter;
		private byte[] m_Information;
		private Guid m_IDVersion;
			
		internal SsoProviderEntryHistory(DataObjectBase Parent) : base (Parent) {}

		/// <summary>
		/// Path, Version, Assembly and Information are cast directly, so a DBNull in any of them
		/// throws InvalidCastException. Only Parameter maps DBNull to null.
		/// </summary>
		internal override void RefreshMember(System.Data.DataRow dr) {
			this.m_ID = DWConvertion.ToGuid(dr["ID"]);
			this.m_SSOType = DWConvertion.ToGuid(dr["SSOType"]);
			this.m_Path = (string) dr["Path"];
			this.m_Version = (string) dr["Version"];
			this.m_Assembly = (byte[]) dr["Assembly"];
			if(!(dr["Parameter"] is DBNull)) this.m_Parameter = (string) dr["Parameter"]; else this.m_Parameter = null;
			this.m_Information = (byte[]) dr["Information"];
			// IDVersion is the one column this type reads that the provider history type does not.
			this.m_IDVersion = DWConvertion.ToGuid(dr["IDVersion"]);
		}

		public Guid ID {
			get {
				if (!Loaded) GetMembers();
				return m_ID;
			}
		}
		public Guid SSOType {
			get {
				if (!Loaded) GetMembers();
				return m_SSOType;
			}
		}
		public string Path {
			get {
				if (!Loaded) GetMembers();
				return m_Path;
			}
		}
		public string Version {
			get {
				if (!Loaded) GetMembers();
				return m_Version;
			}
		}
		public byte[] Assembly {
			get {
				if (!Loaded) GetMembers();
				return m_Assembly;
			}
		}
		public string Parameter {
			get {
				if (!Loaded) GetMembers();
				return m_Parameter;
			}
		}
		public byte[] Information {
			get {
				if (!Loaded) GetMembers();
				return m_Information;
			}
		}
		public Guid IDVersion {
			get {
				if (!Loaded) GetMembers();
				return m_IDVersion;
			}
		}
	} // Class
} // Namespace
