/*
 * Delegate types for string-hierarchy notifications, each taking a sender object and an event-args
 * object. The four hierarchy-level handlers (added, updated, deleted, refreshed) share
 * StringHierarchyEventArgs, and the four member-level handlers share
 * StringHierarchyMemberEventArgs. The member-collection and hierarchy-collection refresh handlers
 * each take their own args type.
 */
namespace Torvodex.Olap.ObjectModel.Events
{
	public delegate void StringHierarchyAddedEventHandler( object sender, StringHierarchyEventArgs e );
	public delegate void StringHierarchyUpdatedEventHandler( object sender, StringHierarchyEventArgs e);
	public delegate void StringHierarchyDeletedEventHandler( object sender, StringHierarchyEventArgs e);
	public delegate void StringHierarchyRefreshedEventHandler (object sender, StringHierarchyEventArgs e);
	public delegate void StringHierarchyMemberAddedEventHandler( object sender, StringHierarchyMemberEventArgs e );
	public delegate void StringHierarchyMemberUpdatedEventHandler( object sender, StringHierarchyMemberEventArgs e);
	public delegate void StringHierarchyMemberDeletedEventHandler( object sender, StringHierarchyMemberEventArgs e);
	public delegate void StringHierarchyMemberRefreshedEventHandler (object sender, StringHierarchyMemberEventArgs e);
	public delegate void StringHierarchyMemberCollectionRefreshedEventHandler( object sender, StringHierarchyMemberCollectionEventArgs e );
	public delegate void StringHierarchyCollectionRefreshedEventHandler( object sender, StringHierarchyCollectionEventArgs e );

}
