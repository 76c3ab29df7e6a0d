namespace EltaNor.ViewExecutor.ViewObjectModel
{
	/// <summary>
	/// Typed list of member strings that can also raise view-change notifications. The shorter
	/// FireEvent overloads supply this array as sender or Modified as action, and the four-argument
	/// overload raises the event.
	/// </summary>
	public class MemberArray : QuaneRa.Executor.ListObjectModel.ArrayBase, IViewFireEvents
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
			// A null view makes the call do nothing, so callers can skip the null check.
			if (view != null)
				view.OnViewChanged(new BaseView.ViewChangedEventArgs(sender, actionType));
		}

		#region Add

		public virtual int Add(string value)
			{			
			return (SafeAdd(value));
		}
		#endregion Add

		#region Insert

		public virtual void Insert(int index, string value)
		{			
			SafeInsert(index, value);
		}
		#endregion Insert
	}
}
