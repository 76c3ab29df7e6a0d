namespace AlnoLix.Tree
{
	/// <summary>
	/// This class represents a collection of <see cref="VisualFrameworkUserPermissionHistory"/>.
	/// </summary>
	public class VisualFrameworkUserPermissionHistories : HistoryCollectionBase<VisualFrameworkUserPermissionHistory>
	{

		#region Protected Methods
		protected override VisualFrameworkUserPermissionHistory CreateHistory()
		{
			// The history is created for the root and parent of this collection through the
			// factory.
			return this.Root.Factory.CreateVisualFrameworkUserPermissionHistory(this.Root, this.Parent);
		}

		#endregion

	}


}
