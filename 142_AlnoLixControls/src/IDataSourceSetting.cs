/*
 * Contract for one data source connection setting: how it authenticates, which user name and
 * password it uses and whether they are stored, SAP client and language, and whether its values
 * are inherited from another setting or role. Save returns whether persisting succeeded.
 */
namespace AlnoLix.Controls
{
	using System;
	using System.Collections;

	using AlnoLix.Resource;
	using AlnoLix.Tree;
	using QuateTo.Resources;

	/// <summary>
	/// The database connection properties that depends on the 
	/// selected authentication type.
	/// 
	/// </summary>
	internal interface IDataSourceSetting
	{
		bool	Connect{get;set;}
		bool	Default{get;}
		Guid	ID{get;}
		bool	Inherit{get;set;}
		DataSourceSetting	InheritedDataSourceSetting{get;}
		ReportingRole	InheritedRole{get;set;}
		bool	InheritFromDefault{get;}
		string	InheritObjectName{get;}		
		string	Alias{get;set;}
		DatabaseAuthenticationType	AuthenticationType{get;set;}		
		AuthorizationObject	AuthorizationObject{get;set;}				
		string	Password{get;set;}		
		ProjectDataSourceSetting	ProjectDataSourceSetting{get;set;}		
		ReportingRole	ReportingRole{get;set;}
		string	SAPClient{get;set;}
		string	SAPLanguage{get;set;}		
		bool	StorePassword{get;set;}
		bool	StoreUserName{get;set;}
		string	UserName{get;set;}
		bool	Visible{get;set;}

		/// <summary>
		/// An untyped ArrayList, so callers must cast each element themselves.
		/// </summary>
		ArrayList	SupportedAuthenticationTypes{get;}
		bool	Save();
	}
}
