namespace EltaNor.ViewExecutor.ViewObjectModel
{
	/// <summary>
	/// Typed list of Slicer objects that can also raise view-change notifications. The shorter
	/// FireEvent overloads supply this array as sender or Modified as action and forward to the
	/// four-argument overload.
	/// </summary>
	public class SlicerArray : QuaneRa.Executor.ListObjectModel.ArrayBase, IViewFireEvents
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
			// A null view turns the call into a no-op, so callers need no check.
			if (view != null)
				view.OnViewChanged(new BaseView.ViewChangedEventArgs(sender, actionType));
		}

		#region Add

		public virtual int Add(Slicer value)
			{			
			return (SafeAdd(value));
		}
		#endregion Add

		#region Insert

		public virtual void Insert(int index, Slicer value)
		{			
			SafeInsert(index, value);
		}
		#endregion Insert
	}
}
