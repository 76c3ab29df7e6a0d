using System;

namespace AlnoLix.ServerLibrary {

	/// <summary>
	/// Properties in the DWCore object
	/// </summary>
	public sealed class DWCoreProperty {

		#region Private variables

		/// <summary>
		/// The length of the contained data
		/// </summary>
		private int m_length = 0;

		/// <summary>
		/// Is it nullable
		/// </summary>
		private bool m_nullable = false;

		/// <summary>
		/// Is it read-Only
		/// </summary>
		private bool m_readOnly = false;

		/// <summary>
		/// the name of the property
		/// </summary>
		private string m_name = String.Empty;

		/// <summary>
		/// The datatype of the property
		/// </summary>
		private string m_dataType = String.Empty;

		#endregion
		#region Constructors

		/// <summary>
		/// Constructor with all required information
		/// </summary>
		/// <param name="name">Name of the Property</param>
		/// <param name="dataType">The name of the datatype</param>
		/// <param name="length">The length of the data</param>
		/// <param name="nullable">Is the property nullable</param>
		public DWCoreProperty( string name, string dataType, int length, bool nullable ) {
			// Values are stored unchecked: no range check on length and no test for null or empty
			// name or data type.
			m_name = name;
			m_dataType = dataType;
			// Length is kept as given, so zero or a negative number passes through to callers
			// unchanged.
			m_length = length;
			m_nullable = nullable;
		}

		#endregion
		#region public property members

		/// <summary>
		/// The name of the Property
		/// </summary>
		public string Name {
			get {
				return m_name;
			}
		}

		/// <summary>
		/// The datatype of the property
		/// </summary>
		public string DataType {
			get {
				return m_dataType;
			}
		}

		/// <summary>
		/// The length of the contained data
		/// </summary>
		public int Length {
			get {
				return m_length;
			}
		}

		/// <summary>
		/// Is the property nullable
		/// </summary>
		public bool Nullable {
			get {
				return m_nullable;
			}
		}

		/// <summary>
		/// Is the property read-only
		/// </summary>
		public bool ReadOnly {
			get {
				return m_readOnly;
			}
		}

		#endregion
		#region internal members

		/// <summary>
		/// Set to Read-only
		/// </summary>
		internal void SetToReadOnly() {
			// Only a flag is set; all members are already get-only, so this changes what ReadOnly
			// reports, not what can be altered.
			m_readOnly = true;
		}

		#endregion
	}
}
