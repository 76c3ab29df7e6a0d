/*
 * Typed list of Axis objects that can also raise view-change notifications. Each shorter FireEvent
 * overload fills in a default, such as this array as sender or Modified as action, and passes on
 * to the four-argument one.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public class AxisArray : QuaneRa.Executor.ListObjectModel.ArrayBase, IViewFireEvents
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
			// A null view makes the call a no-op, so callers need no null check.
			if (view != null)
				view.OnViewChanged(new BaseView.ViewChangedEventArgs(sender, actionType));
		}

		#region Add

		public virtual int Add(Axis value)
			{			
			return (SafeAdd(value));
		}
		#endregion Add

		#region Insert

		public virtual void Insert(int index, Axis value)
		{			
			SafeInsert(index, value);
		}
		#endregion Insert
	}
}
