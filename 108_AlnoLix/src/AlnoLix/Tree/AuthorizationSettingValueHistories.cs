using System;

namespace AlnoLix.Tree

{

	/// <summary>Authorization setting value history collection object</summary>

	[Serializable]
	public class AuthorizationSettingValueHistories : HistoryCollectionBase<AuthorizationSettingValueHistory>

	{
		/// <summary>Not to be called directly</summary> 
		protected override AuthorizationSettingValueHistory CreateHistory()

		{
			// Creates history entries through the overridable root factory and binds them to the
			// parent.
			return this.Root.Factory.CreateAuthorizationSettingValueHistory(this.Root, Parent);
		}
	}
}
