namespace AlnoLix.Controls
{
	using System;
  	using System.Collections;

	using AlnoLix.Tree;
	
	/// <summary>
	/// The database connection properties that depends on the 
	/// selected authentication type.
	/// 
	/// </summary>
	internal interface IDataSourceSettings
	{
		/// <summary>
		/// Every member is get-only, so consumers can read but never replace these values.
		/// </summary>
		AuthorizationObject	AuthorizationObject
		{
			get;
		}
		
		string	AuthorizationObjectName
		{
			get;
		}
		
		/// <summary>
		/// An untyped ArrayList; callers cast each element.
		/// </summary>
		ArrayList	DataSourceSettingsStore
		{
			get;
		}
		
		Guid	ID
		{
			get;
		}
        
		ReportingRole	ReportingRole
		{
			get;
		}
	}
}
