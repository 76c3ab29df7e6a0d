using ZalneZa.Common.Application;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;
using System;

namespace AlnoLix.Tree
{
        /// <summary>
        /// Class VisualFrameworkToolBarItemHistories.
	/// @version Framework Version
	/// @stereotype collection
	/// </summary>
	public class VisualFrameworkToolBarItemHistories : HistoryCollectionBase<VisualFrameworkToolBarItemHistory>
	{
			
		#region Collection Methods

		/// <summary>
		/// Creates a history entry of the collection.
		/// </summary>
		/// <returns></returns>
		protected override VisualFrameworkToolBarItemHistory CreateHistory()
		{
			// Each entry is bound to the same root and parent as this collection.
			return this.Root.Factory.CreateVisualFrameworkToolBarItemHistory(this.Root, this.Parent);
		}
		
		#endregion



	}
}
