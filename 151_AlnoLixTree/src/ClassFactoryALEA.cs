/*
 * Builds Alea objects, collections and histories from the parent and read-only flag given; each
 * method is virtual, so a subclass can override it to return other instances.
 */
namespace AlnoLix.Tree
{
	#region ClassFactoryALEA
	public class ClassFactoryALEA
	{
		protected internal ClassFactoryALEA()
		{
		}
		
		#region Create ALEA class instance functions
		protected internal virtual Alea CreateAlea(DataCollectionBase Parent, bool ReadOnly)
		{
			return new Alea(Parent, ReadOnly);
		}
		
		protected internal virtual Aleas CreateAleas(DataObjectBase Parent, bool ReadOnly)
		{
			return new Aleas(Parent, ReadOnly);
		}
		
		protected internal virtual AleaHistory CreateAleaHistory(DataObjectBase Parent)
		{
			return new AleaHistory(Parent);
		}
		
		/// <summary>
		/// Unlike the other three methods, this one takes no parent.
		/// </summary>
		protected internal virtual AleaHistories CreateAleaHistories()
		{
			return new AleaHistories();
		}
		#endregion
	}
	#endregion
}
