/*
 * Checks through the ADSI WinNT provider whether a named local group exists on this machine, and
 * can create a group with a description. The constructor looks the group up once and caches the
 * result. DoesGroupExist and DoesGroupExistInfo report that cached result without querying again.
 * CreateGroup and IsValidGroup are static and work directly on the local computer root.
 */
using System;
using System.DirectoryServices;
using EvroLix.WebConfiguration.Resources;

namespace EvroLix.WebConfiguration
{
	/// <summary>
	/// Summary description for Group.
	/// </summary>
	public class Group
	{
		public const string Const_Description = "description";

		public const string Const_LocalGroupName	= "asws_group";
		private const string ADSI_SchemaClassName_Group  = "group";
		private const string ADSI_Template_ComputerRoot  = "WinNT://{0},computer";
		private const string ADSI_Function_Put			 = "put";


	
		private bool m_blnGroupExists						= false;
		private DirectoryEntry m_refDirectoryEntry;
		private string m_strGroupName						= Const_LocalGroupName;

		/// <summary>
		/// Drops any prefix before the backslash, so "HOST\\asws_group" is looked up as
		/// "asws_group", while a name that starts with a backslash keeps it. The schema class and
		/// the name are both compared case-insensitively. Any directory error counts as not found.
		/// A null name throws at IndexOf, before the try.
		/// </summary>
		public  Group(string groupName)
		{
			int pp = groupName.IndexOf("\\");
			if (pp>0)
			{
				m_strGroupName = groupName.Substring(pp+1);
			}
			else
			{
				m_strGroupName = groupName;
			}
			try
			{
				m_refDirectoryEntry = new DirectoryEntry(string.Format(ADSI_Template_ComputerRoot, System.Environment.MachineName));
				foreach (DirectoryEntry dirEntry in m_refDirectoryEntry.Children)
				{
					if (String.Compare(dirEntry.SchemaClassName,ADSI_SchemaClassName_Group,true)==0)
					{
						if (String.Compare(dirEntry.Name,m_strGroupName,true)==0)
						{
							m_blnGroupExists = true;
							return;
						}
					}
				}
				m_blnGroupExists  = false;
			}
			catch (System.Exception)
			{
				m_blnGroupExists = false;
			}
		}

		public bool DoesGroupExist
		{
			get
			{
				return m_blnGroupExists;
			}
		}
		public WSPropertyInfo DoesGroupExistInfo
		{
			get
			{
				WSPropertyInfo info;
				string n = Strings.Singleton.GetStringByID("LocalGroup");
				string v = "";
				bool isValid = false;
				if (DoesGroupExist)
				{
					v = Strings.Singleton.GetStringByID("Group_Msg_GroupExists");
					isValid = true;
				}
				else
				{
					v = Strings.Singleton.GetStringByID("Group_Msg_GroupDoesNotExist");
					isValid = false;
				}
				info = new WSPropertyInfo(n,v,isValid);
				return info;
			}
		}
		public static void CreateGroup(string name, string description)
		{
			DirectoryEntry dirEntry      = new DirectoryEntry(string.Format(ADSI_Template_ComputerRoot, System.Environment.MachineName));
			DirectoryEntry newDirectory  = dirEntry.Children.Add(name,ADSI_SchemaClassName_Group);
			newDirectory.Invoke(ADSI_Function_Put,new object[] {Const_Description,description});
			newDirectory.CommitChanges();
			newDirectory.Close();
		}
		/// <summary>
		/// Creates the group, then finds and removes it again, so it returns normally only when
		/// both creation and removal succeed; an exception from either step goes to the caller.
		/// </summary>
		public static void IsValidGroup(string groupName, string description)
		{

			CreateGroup(groupName,description);
			
			DirectoryEntry dirEntry      = new DirectoryEntry(string.Format(ADSI_Template_ComputerRoot, System.Environment.MachineName));

			DirectoryEntry directory = dirEntry.Children.Find(groupName);
			dirEntry.Children.Remove(directory);

		}
	}
}
