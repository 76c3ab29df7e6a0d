/*
 * Typed list of ExceptionRange objects that can also raise view-change notifications. The shorter
 * FireEvent overloads supply this array as the sender or Modified as the action, then pass on to
 * the four-argument overload.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public class ExceptionRangeArray : QuaneRa.Executor.ListObjectModel.ArrayBase, IViewFireEvents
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
			// A null view skips the event, so the call is safe to make without a check.
			if (view != null)
				view.OnViewChanged(new BaseView.ViewChangedEventArgs(sender, actionType));
		}

		#region Add

		public virtual int Add(ExceptionRange value)
			{			
			return (SafeAdd(value));
		}
		#endregion Add

		#region Insert

		public virtual void Insert(int index, ExceptionRange value)
		{			
			SafeInsert(index, value);
		}
		#endregion Insert
	}
}
