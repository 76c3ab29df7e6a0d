using System;
using System.Collections;
using System.Data.SqlClient;

using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.LogAPI;

namespace AlnoLix.ServerLibrary {

	/// <summary>
	/// The collection of properties, keyed by upper-case name
	/// </summary>
	public sealed class DWCoreProperties : SortedList {

		#region Private variables

		/// <summary>
		/// Is the collection read-only
		/// </summary>
		private bool m_readOnly = false;

		#endregion

		#region points

		/// <summary>
		/// Readonly access to the contained items
		/// </summary>
		public DWCoreProperty this [ string name ] {
			get {
				// Keys are stored upper-cased by Add, so "Code" and "CODE" reach the same entry; a
				// null name throws here and a missing one returns null.
				return (DWCoreProperty)base[name.ToUpper( )];
			}
		}

		#endregion
		#region function

		/// <summary>
		/// Adding an item
		/// </summary>
		/// <param name="key"></param>
		/// <param name="value"></param>
		public override void Add( object key, object value ) {
			// When read-only, Add silently does nothing, so later definitions are dropped without
			// an error.
			if ( !ReadOnly ) {
				if ( key is string ) {
					// Only string keys are normalised; a key of another type is stored as is and
					// cannot be reached through the string indexer.
					key = ((string)key).ToUpper();
				}
				// SortedList rejects a duplicate key, so two names differing only in case throw
				// here.
				base.Add( key, value );
			}
		}

		#endregion
		#region public Properties

		/// <summary>
		/// The Read-Only state
		/// </summary>
		public bool ReadOnly {
			get {
				return m_readOnly;
			}
		}

		#endregion
		#region internal functions

		/// <summary>
		/// Setting to ReadOnly
		/// </summary>
		internal void SetToReadOnly() {
			m_readOnly = true;
			// Every value must be a DWCoreProperty, or the cast throws partway through, leaving
			// some items locked and others not.
			foreach ( DictionaryEntry entry in this ) {
				((DWCoreProperty)entry.Value).SetToReadOnly();
			}
		}

		#endregion
	}
}
