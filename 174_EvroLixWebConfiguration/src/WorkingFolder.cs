/*
 * Checks and sets up the temp folder under an IIS application's local path. Path derives the
 * folder, and PathInfo reports whether it exists. SecurityInfo reads the folder's security
 * descriptor and checks the application account's effective rights. Configure grants rights to a
 * list of accounts. Every property rereads the application and the file system on each access, and
 * only the application reference is kept.
 */
using System;
using System.IO;
using EvroLix.WebConfiguration.Resources;
using EltaNor.WindowsSecurity;

namespace EvroLix.WebConfiguration
{
	/// <summary>
	/// Summary description for WorkingFolder.
	/// </summary>
	public class WorkingFolder
	{
		private IISApplication m_IISApp;
		public WorkingFolder(IISApplication iisapp)
		{
			m_IISApp = iisapp;
		}

		/// <summary>
		/// Example: a local path of C:\\inetpub\\app gives C:\\inetpub\\app\\temp.
		/// </summary>
		public string Path
		{
			get
			{
				string localPath = m_IISApp.VirtualDirectoryLocalPath;
				localPath = System.IO.Path.Combine(localPath,"temp");
				return localPath;
			}
		}
		/// <summary>
		/// Valid only when the folder exists, in which case the path is returned as Info. Otherwise
		/// it is a Warning naming the path, and an exception gives a Warning with its message.
		/// </summary>
		public WSPropertyInfo PathInfo
		{
			get
			{
				string n		= Strings.Singleton.GetStringByID("Path");
				string v		= string.Empty;
				bool blnIsValid	= false;
				WSPropertyInfoValueType propertyValueTyp = WSPropertyInfoValueType.NoValue;
				try
				{
					string tempFolderPath = this.Path;
					blnIsValid = System.IO.Directory.Exists(tempFolderPath);

					if (blnIsValid)
					{
						v = tempFolderPath;
						propertyValueTyp = WSPropertyInfoValueType.Info;
					}
					else
					{
						v = Strings.Singleton.GetStringWithReplace("Error_WorkingFolder_FolderDoesNotExist", new string[] {tempFolderPath});
						propertyValueTyp = WSPropertyInfoValueType.Warning;
					}
				}
				catch (System.Exception exc)
				{
					blnIsValid		= false;
					v				= exc.Message;
					propertyValueTyp= WSPropertyInfoValueType.Warning;
				}
				return new WSPropertyInfo(n, v, propertyValueTyp, null);

			}
		}
		private SecurityDescriptor Security
		{
			get
			{
				string tempFolderPath = this.Path;
				SecurityDescriptor security = SecurityDescriptor.GetFileSecurity(tempFolderPath);
				return security;
			}
		}
		/// <summary>
		/// The account's effective rights must pass checkPermissions against the mask. When they
		/// fail and anonymous authentication is off, areAllGroupMembersValid decides instead. With
		/// ReportRights on, the raw mask is appended in lowercase hex, e.g. 0x1200a9 becomes " (
		/// 0x1200a9 )". Errors give a Warning, and results use the true/false constructor.
		/// </summary>
		public WSPropertyInfo SecurityInfo
		{
			get
			{
				string account = string.Empty;
				string n		= Strings.Singleton.GetStringByID("WF_Security");
				string v		= string.Empty;
				bool blnIsValid	= false;
				WSPropertyInfoValueType propertyValueTyp = WSPropertyInfoValueType.NoValue;
				try
				{
					account = m_IISApp.AccountName;
					SecurityDescriptor saveSd = this.Security;
					uint accessMask = saveSd.GetEffectiveRightsFromAcl(account) ;

					uint mask = 0x001200AF;

					blnIsValid = SecurityHelper.checkPermissions(accessMask,mask);

					if (!blnIsValid)
					{
						if (!m_IISApp.DirectorySecurity_AnonymousAuthentication)
						{
							blnIsValid = SecurityHelper.areAllGroupMembersValid(saveSd, account, mask);
						}
					}

					if (blnIsValid)
					{
						v = Strings.Singleton.GetStringByID("WorkingFolder_CorrectPermissions");
						propertyValueTyp = WSPropertyInfoValueType.TrueFalseValue;
					}
					else
					{
						v = Strings.Singleton.GetStringByID("WorkingFolder_InCorrectPermissions");
						propertyValueTyp = WSPropertyInfoValueType.TrueFalseValue;
					}
					if (DComSettings.ReportRights) 
					{
						v += " ( 0x" + Convert.ToString(accessMask,16) + " )";
					}
				}
				catch (System.Exception )
				{
					blnIsValid		= false;
					v				= EvroLix.WebConfiguration.Resources.Strings.WorkingFolder_ErrorEvaluatingPermissions;
					propertyValueTyp= WSPropertyInfoValueType.Warning;
				}
				if (propertyValueTyp==WSPropertyInfoValueType.TrueFalseValue)
					return new WSPropertyInfo(n, v, blnIsValid);
				else
					return new WSPropertyInfo(n, v, propertyValueTyp, null);
			}
		}
		/// <summary>
		/// Appends one access-allowed ACE per account to the folder's DACL, then writes the DACL
		/// back. Each ACE uses the mask MapGenericMask returns for the mapping below. An empty
		/// array writes the DACL back unchanged. Returns true whenever it finishes; failures
		/// surface as exceptions.
		/// </summary>
		public bool Configure(string[] accounts)
		{
			SecurityDescriptor SD = this.Security;
			Dacl tempDacl = SD.Dacl;

			// Apply generic mapping.
			uint accessMask = 0x001F01FF; 
			GENERIC_MAPPING mapping = new GENERIC_MAPPING();
    
			mapping.GenericAll = (AccessMask)0x001F01FF;
			mapping.GenericExecute = (AccessMask)0x001200A0;
			mapping.GenericRead = (AccessMask)0x00120089;
			mapping.GenericWrite = (AccessMask)0x00120116;

			Win32.MapGenericMask(out accessMask, ref  mapping);
			
			foreach (string account in accounts)
			{
				Sid tempSid = new Sid(account);
				AceAccessAllowed tempAce = new AceAccessAllowed(tempSid,(AccessType)accessMask);

				tempDacl.AddAce(tempAce);
			}
			// Save discretionary access control list.
			SD.Dacl = tempDacl;
      
			// Update security settings on the directory.
			SD.SetFileSecurity(Path, SECURITY_INFORMATION.Dacl);

			return true;

	
		}
	}
}
