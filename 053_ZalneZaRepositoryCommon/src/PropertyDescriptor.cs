/*
 * Data-contract description of one property: its name, a data index, nullability, a maximum
 * length, and whether Identifier carries the "@@" prefix. Equality needs both an ordinal name
 * match and the same Index. The hash uses only Name, which stays consistent because equal
 * descriptors share a name. Only Name, UsePrefix and Index are data members, so IsNullable and
 * MaximumLength are not carried through data-contract serialization.
 */
using System.Runtime.Serialization;


namespace ZalneZa.Repository.Common {
	[DataContract]
	public sealed class PropertyDescriptor {
		private const string Prefix = "@@";


		#region Constructors

		/// <summary>
		/// Name-only form: Index -1, not nullable, MaximumLength 0, prefix on unless turned off.
		/// </summary>
		public PropertyDescriptor(string propertyName, bool usePrefix = true) : this(propertyName, -1, false, 0, usePrefix) { }
		public PropertyDescriptor(string propertyName, int dataIndex, bool isNullable, int maxLength) : this(propertyName, dataIndex, isNullable, maxLength, true) { }

		/// <summary>
		/// Private, so the prefix can only be turned off through the name-only constructor; the
		/// four-argument form always uses it.
		/// </summary>
		PropertyDescriptor(string propertyName, int dataIndex, bool isNullable, int maxLength, bool usePrefix) {
			this.Name = propertyName;
			this.Index = dataIndex;
			this.IsNullable = isNullable;
			this.MaximumLength = maxLength;
			this.UsePrefix = usePrefix;
		}

		#endregion


		#region Public methods

		public override bool Equals(object obj) {
			var other = obj as PropertyDescriptor;
			if (other == null) return false;
			return string.CompareOrdinal(this.Name, other.Name) == 0 && this.Index == other.Index;
		}

		public override int GetHashCode() {
			return this.Name.GetHashCode();
		}
		#endregion


		#region Public properties

		[DataMember]
		public string Name { get; private set; }
		[DataMember]
		bool UsePrefix { get; set; }
		public string Identifier { get { return (this.UsePrefix ? Prefix : string.Empty) + this.Name; } }
		[DataMember]
		public int Index { get; private set; }
		public bool IsNullable { get; private set; }
		public int MaximumLength { get; private set; }

		#endregion


		#region Operators

		public static bool operator ==(PropertyDescriptor a, PropertyDescriptor b) {
			if (object.ReferenceEquals(a, null) && object.ReferenceEquals(b, null)) return true;
			if (object.ReferenceEquals(a, null) || object.ReferenceEquals(b, null)) return false;
			return a.Equals(b);
		}

		public static bool operator !=(PropertyDescriptor a, PropertyDescriptor b) {
			return !(a == b);
		}

		#endregion
	}
}
