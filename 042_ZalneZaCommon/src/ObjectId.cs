/*
 * Wraps a Guid as an immutable identifier with value equality, ordering and string parsing. It is
 * marked for both binary and data-contract serialization and has a type converter. Guid.Empty
 * serves as Empty, and helpers such as IsNullOrEmpty, ParseOrEmpty and ToGuid treat null and Empty
 * alike.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.Serialization;
using ZalneZa.Common.Utils.Converters;

namespace ZalneZa.Common
{
	[Serializable]
	[TypeConverter(typeof(ObjectIdTypeConverter))]
	[DataContract]
	public sealed class ObjectId : IComparable, IComparable<ObjectId>
	{
		private static ObjectId _empty = new ObjectId(Guid.Empty);
		
		[DataMember]
		private readonly Guid _id;

		public ObjectId(Guid id)
		{
			_id = id;
		}

		public ObjectId(string id)
		{
			_id = Guid.Parse(id);
		}

		public ObjectId(byte[] bytes)
		{
			_id = new Guid(bytes);
		}

		public static ObjectId Empty
		{
			get { return _empty; }
		}

		public static ObjectId NewId()
		{
			return new ObjectId(Guid.NewGuid());
		}

		public static bool IsNullOrEmpty(ObjectId id)
		{
			// The overloaded == compares Guid values, so any ObjectId built from Guid.Empty counts
			// as empty, not only the shared Empty instance.
			return id == null || id == Empty;
		}

		public static ObjectId Parse(string str)
		{
			var guid = Guid.Parse(str);
			return new ObjectId(guid);
		}

		public static bool TryParse(string str, out ObjectId id)
		{
			if (String.IsNullOrEmpty(str))
			{
				id = null;
				return false;
			}

			Guid guid;
			// For null, empty or malformed input, TryParse returns false and sets id to null; it
			// does not throw.
			id = Guid.TryParse(str, out guid) ? new ObjectId(guid) : null;

			return id != null;
		}

		public static ObjectId ParseOrEmpty(string str)
		{
			ObjectId id;

			if (TryParse(str, out id))
				return id;

			return Empty;
		}

		public static ObjectId ParseOrNull(string str)
		{
			ObjectId id;

			if (TryParse(str, out id))
				return id;

			return null;
		}

		internal static Guid ToGuid(ObjectId id)
		{
			if (IsNullOrEmpty(id))
			{
				return Guid.Empty;
			}

			return id._id;
		}

		#region IComparable Implementation

		public int CompareTo(object other)
		{
			// Any argument that is not an ObjectId becomes null here, so it compares as smaller
			// and the method returns 1.
			return CompareTo(other as ObjectId);
		}

		public int CompareTo(ObjectId other)
		{
			if (other == null)
				return 1;
			return _id.CompareTo(other._id);
		}

		#endregion

		public override string ToString()
		{
			// Guid.ToString gives lowercase hex in hyphenated form, so this yields the same form
			// in uppercase; Guid.Parse accepts either case.
			return _id.ToString().ToUpper();
		}

		public override bool Equals(object obj)
		{
			var other = obj as ObjectId;
			if (other == null)
			{
				return false;
			}

			return _id == other._id;
		}

		public override int GetHashCode()
		{
			return _id.GetHashCode();
		}

		public static bool operator ==(ObjectId a, ObjectId b)
		{
			if (ReferenceEquals(a, null) && ReferenceEquals(b, null))
			{
				return true;
			}

			if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
			{
				return false;
			}

			return a.Equals(b);
		}

		public static bool operator !=(ObjectId a, ObjectId b)
		{
			return !(a == b);
		}
	}
}
