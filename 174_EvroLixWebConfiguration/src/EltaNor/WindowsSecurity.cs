using System;
using System.Collections.Generic;
using System.IO;
using System.Security.AccessControl;
using System.Security.Principal;
using Microsoft.Win32;

namespace EltaNor.WindowsSecurity
{
	/// <summary>Access rights of an access control entry (COM rights use the low bits).</summary>
	[Flags]
	public enum AccessType : uint
	{
		Execute = 0x1,
		Local = 0x2,
		Remote = 0x4,
	}

	/// <summary>COM access rights (COM_RIGHTS_*).</summary>
	[Flags]
	public enum ComAccessRights : uint
	{
		Execute = 0x1,
		Local = 0x2,
		Remote = 0x4,
	}

	/// <summary>COM launch/activation rights (COM_RIGHTS_*).</summary>
	[Flags]
	public enum ComExecuteRights : uint
	{
		Execute = 0x1,
		Local = 0x2,
		Remote = 0x4,
	}

	public enum AccessMask : uint
	{
	}

	public struct GENERIC_MAPPING
	{
		public AccessMask GenericRead;
		public AccessMask GenericWrite;
		public AccessMask GenericExecute;
		public AccessMask GenericAll;
	}

	[Flags]
	public enum SECURITY_INFORMATION : uint
	{
		Owner = 0x1,
		Group = 0x2,
		Dacl = 0x4,
		Sacl = 0x8,
	}

	public static class Win32Consts
	{
		public static readonly RegistryKey HKEY_CLASSES_ROOT = Registry.ClassesRoot;
	}

	/// <summary>A Windows account resolved to its security identifier; throws when the name cannot be resolved.</summary>
	public class Sid
	{
		public Sid(string accountName)
		{
			Value = (SecurityIdentifier)new NTAccount(accountName).Translate(typeof(SecurityIdentifier));
		}

		internal Sid(WellKnownSidType type)
		{
			Value = new SecurityIdentifier(type, null);
		}

		public SecurityIdentifier Value { get; private set; }

		/// <summary>The account's DOMAIN\name.</summary>
		public string AccountName
		{
			get { return ((NTAccount)Value.Translate(typeof(NTAccount))).Value; }
		}

		public override string ToString()
		{
			return Value.Value;
		}
	}

	/// <summary>The well-known service accounts.</summary>
	public static class Sids
	{
		public static readonly Sid LocalSystem = new Sid(WellKnownSidType.LocalSystemSid);
		public static readonly Sid LocalService = new Sid(WellKnownSidType.LocalServiceSid);
		public static readonly Sid NetworkService = new Sid(WellKnownSidType.NetworkServiceSid);
	}

	public static class Win32Helpers
	{
		/// <summary>Enables SeDebugPrivilege for this process, so other processes' memory can be queried.</summary>
		public static void ApplyDebugPrivilege()
		{
			System.Diagnostics.Process.EnterDebugMode();
		}
	}

	/// <summary>An access-allowed entry of a discretionary access control list.</summary>
	public class AceAccessAllowed
	{
		public AceAccessAllowed(Sid sid, AccessType accessType)
		{
			Sid = sid;
			AccessType = accessType;
		}

		public Sid Sid { get; private set; }

		public AccessType AccessType { get; private set; }
	}

	/// <summary>A discretionary access control list.</summary>
	public class Dacl
	{
		internal RawAcl Acl;

		internal Dacl(RawAcl acl)
		{
			Acl = acl ?? new RawAcl(GenericAcl.AclRevision, 1);
		}

		public void AddAce(AceAccessAllowed ace)
		{
			Acl.InsertAce(Acl.Count, new CommonAce(AceFlags.None, AceQualifier.AccessAllowed, (int)ace.AccessType, ace.Sid.Value, false, null));
		}
	}

	/// <summary>A self-relative security descriptor, read from and written to files and registry values.</summary>
	public class SecurityDescriptor
	{
		private readonly RawSecurityDescriptor descriptor;

		private SecurityDescriptor(RawSecurityDescriptor descriptor)
		{
			this.descriptor = descriptor;
		}

		public Dacl Dacl
		{
			get { return new Dacl(descriptor.DiscretionaryAcl); }
			set { descriptor.DiscretionaryAcl = value.Acl; }
		}

		public static SecurityDescriptor GetFileSecurity(string path)
		{
			FileSystemSecurity security = Directory.Exists(path) ? Directory.GetAccessControl(path) : File.GetAccessControl(path);
			return new SecurityDescriptor(new RawSecurityDescriptor(security.GetSecurityDescriptorBinaryForm(), 0));
		}

		public void SetFileSecurity(string path, SECURITY_INFORMATION information)
		{
			byte[] binary = new byte[descriptor.BinaryLength];
			descriptor.GetBinaryForm(binary, 0);
			DirectorySecurity security = new DirectorySecurity();
			security.SetSecurityDescriptorBinaryForm(binary, (information & SECURITY_INFORMATION.Dacl) != 0 ? AccessControlSections.Access : AccessControlSections.All);
			Directory.SetAccessControl(path, security);
		}

		/// <summary>Reads a binary security descriptor value; null when the key or value is absent.</summary>
		public static SecurityDescriptor GetFromRegistryValue(RegistryKey root, string keyName, string valueName)
		{
			using (RegistryKey key = root.OpenSubKey(keyName))
			{
				byte[] value = key == null ? null : key.GetValue(valueName) as byte[];
				return value == null ? null : new SecurityDescriptor(new RawSecurityDescriptor(value, 0));
			}
		}

		public void StoreAsRegistryValue(RegistryKey root, string keyName, string valueName)
		{
			byte[] binary = new byte[descriptor.BinaryLength];
			descriptor.GetBinaryForm(binary, 0);
			using (RegistryKey key = root.CreateSubKey(keyName))
				key.SetValue(valueName, binary, RegistryValueKind.Binary);
		}

		public static SecurityDescriptor GetRegistryKeySecurity(RegistryKey root, string keyName)
		{
			using (RegistryKey key = root.OpenSubKey(keyName))
			{
				if (key == null)
					return null;
				return new SecurityDescriptor(new RawSecurityDescriptor(key.GetAccessControl().GetSecurityDescriptorBinaryForm(), 0));
			}
		}

		public uint GetEffectiveRightsFromAcl(string accountName)
		{
			return GetEffectiveRightsFromAcl(new Sid(accountName));
		}

		/// <summary>The rights the DACL allows the account (directly or through Everyone), less those it denies.</summary>
		public uint GetEffectiveRightsFromAcl(Sid sid)
		{
			RawAcl acl = descriptor.DiscretionaryAcl;
			if (acl == null)
				return 0xFFFFFFFF;
			SecurityIdentifier everyone = new SecurityIdentifier(WellKnownSidType.WorldSid, null);
			uint allowed = 0, denied = 0;
			foreach (GenericAce generic in acl)
			{
				CommonAce ace = generic as CommonAce;
				if (ace == null || (ace.AceFlags & AceFlags.InheritOnly) != 0 || !(ace.SecurityIdentifier == sid.Value || ace.SecurityIdentifier == everyone))
					continue;
				if (ace.AceQualifier == AceQualifier.AccessAllowed)
					allowed |= (uint)ace.AccessMask & ~denied;
				else if (ace.AceQualifier == AceQualifier.AccessDenied)
					denied |= (uint)ace.AccessMask & ~allowed;
			}
			return allowed;
		}
	}

	public static class Win32
	{
		private const uint GENERIC_READ = 0x80000000, GENERIC_WRITE = 0x40000000, GENERIC_EXECUTE = 0x20000000, GENERIC_ALL = 0x10000000;

		/// <summary>The access mask that GENERIC_ALL maps to under the mapping (the mask passed out is mapped from GENERIC_ALL).</summary>
		public static void MapGenericMask(out uint accessMask, ref GENERIC_MAPPING mapping)
		{
			accessMask = GENERIC_ALL;
			if ((accessMask & GENERIC_READ) != 0) accessMask |= (uint)mapping.GenericRead;
			if ((accessMask & GENERIC_WRITE) != 0) accessMask |= (uint)mapping.GenericWrite;
			if ((accessMask & GENERIC_EXECUTE) != 0) accessMask |= (uint)mapping.GenericExecute;
			if ((accessMask & GENERIC_ALL) != 0) accessMask |= (uint)mapping.GenericAll;
			accessMask &= ~(GENERIC_READ | GENERIC_WRITE | GENERIC_EXECUTE | GENERIC_ALL);
		}

		/// <summary>The members (DOMAIN\name) of a local group, through WMI's Win32_GroupUser; null when the group is not found.</summary>
		public static string[] GetLocalGroupMembers(string group)
		{
			List<string> members = new List<string>();
			string query = "SELECT * FROM Win32_GroupUser WHERE GroupComponent=\"Win32_Group.Domain='" + Environment.MachineName + "',Name='" + group + "'\"";
			using (System.Management.ManagementObjectSearcher searcher = new System.Management.ManagementObjectSearcher(query))
				foreach (System.Management.ManagementObject item in searcher.Get())
				{
					System.Management.ManagementPath part = new System.Management.ManagementPath((string)item["PartComponent"]);
					string text = part.RelativePath;
					int domain = text.IndexOf("Domain=\"") + 8, name = text.IndexOf("Name=\"") + 6;
					members.Add(text.Substring(domain, text.IndexOf('"', domain) - domain) + "\\" + text.Substring(name, text.IndexOf('"', name) - name));
				}
			return members.Count == 0 ? null : members.ToArray();
		}
	}
}
