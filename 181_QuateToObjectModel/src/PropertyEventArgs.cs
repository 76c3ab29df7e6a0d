using System;
using AlnoLix.ObjectModel;

namespace QuateTo.ObjectModel {
	/// <summary>
	/// This class defines the argument data for the events of a model property of objects that are substitutable.
	/// </summary>
	public sealed class PropertyEventArgs : EventArgs {
		/// <summary>
		/// The property is set once in the constructor and has no setter.
		/// </summary>
		private IProperty														property;
		
		/// <summary>
		/// An instance of a PropertyEventArgs object is constructed to identify the model property associated with an event.
		/// </summary>
		public PropertyEventArgs (IProperty theProperty) {
			// The argument is stored as given, with no null check.
			property																														= theProperty;
		}
		
		#region Command arg interface implementation
		/// <summary>
		/// Gets the model property associated with an event.
		/// </summary>
		public IProperty Property																									{ get { return property; } }
		#endregion
	}
}
