using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;

namespace AlnoLix.Tree
{
public class ApplicationBookingStoreRoleHistories : HistoryCollectionBase<ApplicationBookingStoreRoleHistory>
{
	protected override ApplicationBookingStoreRoleHistory CreateHistory()
	{
		// Each history entry is created through the factory, bound to this collection's root and
		// its parent object.
		return this.Root.Factory.CreateApplicationBookingStoreRoleHistory(this.Root, Parent);
	}
 
}
}
