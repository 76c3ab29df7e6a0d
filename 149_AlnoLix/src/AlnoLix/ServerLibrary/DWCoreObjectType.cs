using System;
using System.Data.SqlClient;

using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using AlnoLix.LogAPI;

namespace AlnoLix.ServerLibrary {
	/// <summary>
	/// An object type with its collection of properties
	/// </summary>
	public sealed class DWCoreObjectType {

		#region Private variables

		/// <summary>
		/// Is the Object read-only
		/// </summary>
		private bool             m_readOnly       = false;

		/// <summary>
		/// The name of the type
		/// </summary>
		private string           m_name           = String.Empty;

		/// <summary>
		/// The properties
		/// </summary>
		private DWCoreProperties m_properties     = null;

		#endregion
		#region Constructors

		/// <summary>
		/// Constructor
		/// </summary>
		public DWCoreObjectType( string name ) {
			// The name is stored as given, so null or empty is kept and no case is changed.
			m_name = name;
			m_properties = new DWCoreProperties();
		}

		#endregion
		#region public Properties

		/// <summary>
		///  The name of the type
		/// </summary>
		public string Name {
			get {
				return m_name;
			}
		}

		/// <summary>
		/// The Object's properties
		/// </summary>
		public DWCoreProperties DWCoreProperties {
			get {
				return m_properties;
			}
			set {
				// Once read-only, an assignment is silently ignored rather than rejected, so
				// callers never see an error.
				if ( !ReadOnly ) {
					m_properties = value;
				}
			}
		}

		/// <summary>
		/// Read-Only state
		/// </summary>
		public bool ReadOnly {
			get {
				return m_readOnly;
			}
		}

		#endregion
		#region Internal functions

		/// <summary>
		/// Setting to Read only
		/// </summary>
		internal void SetToReadOnly() {
			m_readOnly = true;
			// Locking cascades down to the collection and each property already in it at this
			// moment.
			m_properties.SetToReadOnly();
		}

		#endregion
	}
}
