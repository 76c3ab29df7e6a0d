/*
 * Four FireEvent overloads the view arrays implement to report changes.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
	interface IViewFireEvents
	{
		void FireEvent(BaseView view);
		void FireEvent(BaseView view, ActionType actionType);
		void FireEvent(BaseView view, object sender);
		void FireEvent(BaseView view, object sender, ActionType actionType);
	}
}
