using ZalneZa.Common.Application;
using AlnoLix;
using AlnoLix.Tools;
using AlnoLix.ServerAPI.Database;

	namespace AlnoLix.Tree
	{
	/// <summary>
	/// Collection class for ModelMemberAttributeValueHistory
	/// </summary>
	public class ModelMemberAttributeValueHistories : HistoryCollectionBase<ModelMemberAttributeValueHistory> 
	{
	 
		/// <summary>
	/// Method for creating a new instance of ModelMemberAttributeValueHistory
	/// </summary>
		protected override ModelMemberAttributeValueHistory CreateHistory()
		{
			// Each history gets the collection's root and parent.
			return this.Root.Factory.CreateModelMemberAttributeValueHistory(this.Root, this.Parent);
		}

		/// <summary>
		/// Empty default constructor
		/// </summary>
		public ModelMemberAttributeValueHistories()
		{
		}

	 
	}
}
