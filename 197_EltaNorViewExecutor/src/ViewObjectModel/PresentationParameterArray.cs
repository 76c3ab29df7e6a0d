namespace EltaNor.ViewExecutor.ViewObjectModel
{
	/// <summary>
	/// Typed list of PresentationParameter objects that can also raise view-change notifications.
	/// Each shorter FireEvent overload fills in a default, this array as sender or Modified as
	/// action, and forwards to the four-argument one.
	/// </summary>
	public class PresentationParameterArray : QuaneRa.Executor.ListObjectModel.ArrayBase, IViewFireEvents
	{
		public void FireEvent(BaseView view)
		{
			FireEvent(view,ActionType.Modified);
		}

		public void FireEvent(BaseView view, ActionType actionType)
		{
			FireEvent(view,this,actionType);
		}

		public void FireEvent(BaseView view, object sender)
		{			
			FireEvent(view,sender,ActionType.Modified);	
		}

		public void FireEvent(BaseView view, object sender, ActionType actionType)
		{
			// When the view is null, no event is raised and the call simply returns.
			if (view != null)
				view.OnViewChanged(new BaseView.ViewChangedEventArgs(sender, actionType));
		}

		#region Add

		public virtual int Add(PresentationParameter value)
			{			
			return (SafeAdd(value));
		}
		#endregion Add

		#region Insert

		public virtual void Insert(int index, PresentationParameter value)
		{			
			SafeInsert(index, value);
		}
		#endregion Insert
	}
}
