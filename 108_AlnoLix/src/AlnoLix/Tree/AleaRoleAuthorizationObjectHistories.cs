/*
 * Supplies authorization object history entries, each built by the root's factory from the root
 * and this collection's parent.
 */
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
public class AleaRoleAuthorizationObjectHistories : HistoryCollectionBase<AleaRoleAuthorizationObjectHistory>
{
	protected override AleaRoleAuthorizationObjectHistory CreateHistory()
	{
		return this.Root.Factory.CreateAleaRoleAuthorizationObjectHistory(this.Root, Parent);
	}
 
}
}
