namespace EltaNor.ViewExecutor.ViewObjectModel
{
	/// <summary>
	/// Typed list of DrilledList objects that can also raise view-change notifications. The shorter
	/// FireEvent overloads fill in this array as sender or Modified as action, and all end in the
	/// four-argument overload.
	/// </summary>
	public class DrilledListArray : QuaneRa.Executor.ListObjectModel.ArrayBase, IViewFireEvents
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
			// With a null view nothing is raised, so callers need not check first.
			if (view != null)
				view.OnViewChanged(new BaseView.ViewChangedEventArgs(sender, actionType));
		}

		#region Add

		public virtual int Add(DrilledList value)
			{			
			return (SafeAdd(value));
		}
		#endregion Add

		#region Insert

		public virtual void Insert(int index, DrilledList value)
		{			
			SafeInsert(index, value);
		}
		#endregion Insert
	}
}
