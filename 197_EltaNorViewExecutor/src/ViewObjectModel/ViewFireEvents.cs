/*
 * The overloads funnel into one that raises the view's ViewChanged event, with this object as
 * default sender and Modified as default action; a null view raises nothing.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	public class ViewFireEvents : IViewFireEvents
	{
		public void FireEvent(BaseView view) 
		{
			FireEvent(view, ActionType.Modified);
		}

		public void FireEvent(BaseView view, ActionType actionType) 
		{
			FireEvent(view, this, actionType);
		}

		public void FireEvent(BaseView view, object sender) 
		{
			FireEvent(view, sender, ActionType.Modified);
		}

		public void FireEvent(BaseView view, object sender, ActionType actionType) 
		{
			if (view != null) 
			{
				view.OnViewChanged(new BaseView.ViewChangedEventArgs(sender, actionType));
			}
		}
	}
}
