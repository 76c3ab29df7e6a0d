/*
 * Declares SSO login and SSO permission checks, plus settable SSO metadata and password-policy
 * values such as length bounds, lifetime, history size and required character classes.
 */
using System.Data;
using AlnoLix.Tools.Configuration;
namespace AlnoLix.ServerAPI.Database
{
	public interface IDWCoreSSO
	{
		bool LoginSso(string RepositoryName, string Culture, bool allowUpdateDatabase);
		bool LoginSso(IRepositoryRegistration CommonObjectStore, string Culture, bool allowUpdateDatabase);
		/// <summary>
		/// These overloads also name a UserName and an array of authorization object IDs, alongside
		/// the Culture and the allowUpdateDatabase flag that all four overloads share.
		/// </summary>
		bool LoginSso(string RepositoryName, string UserName, string[] AuthobjIDs, string Culture, bool allowUpdateDatabase);
		bool LoginSso(IRepositoryRegistration CommonObjectStore, string UserName, string[] AuthobjIDs, string Culture, bool allowUpdateDatabase);
		DataTable GetSsoPermissions();
		bool HasSsoPermission(string PermissionID);
		/// <summary>
		/// Takes the SsoPermissionType enum in place of a permission ID string.
		/// </summary>
		bool HasSsoPermission(SsoPermissionType Permission);

        // Info
		string SsoID{ get; }
		long SsoTimeoutMinutes{ get;set; }
		string SsoName{ get;set; }
		string SsoDescription{ get;set; }
		int MinimumPasswordLength{ get;set; }
		int MaximumPasswordLength{ get;set; }
		int MaximumBadLoginAttemps{ get;set; }
		int MaximumPasswordLifetime{ get;set; }
		int MaximumPasswordHistorySize{ get;set; }
        bool UseCaseSensitivePassword { get; set; }
        int MaximumNumberOfRepeatedCharacters { get; set; }
        bool RequestLowerCharInPassword { get; set; }
        bool RequestUpperCharInPassword { get;set; }
        bool RequestNumberInPassword { get; set; }
		bool RequestSpeacialCharInPassword { get;set; }
        bool AllowNameAsPassword { get; set; }

        bool DisablePasswordPolicy { get; set; }
	}
}
