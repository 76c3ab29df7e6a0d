namespace AlnoLix.Tree {

	/// <summary>
	/// This is the classfactory for classes in Namespace ALEA in Scope Metadata.
	/// </summary>
	public class ClassFactoryALEA {

		/// <summary>
		/// Constructor.
		/// </summary>
		protected internal ClassFactoryALEA() {
		}

		/// <summary>
		/// Factory method creating an instance of a single object of class Alea. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		/// <param name="ReadOnly">True if the object shall be read only</param>
		protected internal virtual Alea CreateAlea(DataCollectionBase<Alea> Parent, bool ReadOnly) {
			// Single Alea objects are created with their parent collection and a read-only flag.
			return new Alea(Parent, ReadOnly);
		}

		/// <summary>
		/// Factory method creating an instance of a collection of class Alea. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		/// <param name="ReadOnly">True if the object shall be read only</param>
		protected internal virtual Aleas CreateAleas(DataObjectBase Parent, bool ReadOnly) {
			// A collection is given the owning object as its Parent.
			return new Aleas(Parent, ReadOnly);
		}

		/// <summary>
		/// Factory method creating an instance of HistoryBase for class Alea. You must use this function instead of the normal constructor.
		/// </summary>
		/// <param name="Parent">Parent object</param>
		protected internal virtual AleaHistory CreateAleaHistory(DataObjectBase Parent) {
			return new AleaHistory(Parent);
		}

		/// <summary>
		/// Factory method creating an instance of HistoryCollectionBase for class Alea. You must use this function instead of the normal constructor.
		/// </summary>
		protected internal virtual AleaHistories CreateAleaHistories() {
			// History collections take no arguments here; their root and parent are set elsewhere.
			return new AleaHistories();
		}
	}
}
