/*
 * Collects Test rows for bulk execution, each row holding pairs of fields of the same kind:
 * strings, ints, doubles, bools, dates, ids, text and byte arrays. In the int, double, bool and
 * date pairs the second member is nullable. Every getter casts the stored object straight to the
 * property type. AddData creates a row with the collection's parent index and getter, appends it,
 * and returns it. InitializeDefaultValues seeds six slots with typed values, and the row has no
 * children.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Database;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Test
	/// </summary>
	public sealed class TestBulk : BulkCollection
	{
		internal TestBulk(int parentIndex, Func<ObjectId> parentGetter)
			: base(parentIndex, parentGetter)
		{
		}

		public TestBulkData AddData()
		{
			// The row is appended before it is returned, so the caller fills in a row the
			// collection already holds.
			TestBulkData child = new TestBulkData(ParentIndex, ParentGetter);
			Append(child);
			return child;
		}
	}

	/// <summary>
	/// Test
	/// </summary>
	public sealed class TestBulkData : BulkDataBase
	{
		internal TestBulkData(int parentIndex, Func<ObjectId> parentGetter)
			: base(19, parentIndex, parentGetter)
		{
		}

		#region Properties

		/// <summary>
		/// Name
		/// </summary>
		public string Name
		{
			get { return (string)Data[ObjectDescriptors.Test.Properties.Name.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Name.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Description
		/// </summary>
		public string Description
		{
			get { return (string)Data[ObjectDescriptors.Test.Properties.Description.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Description.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Int1
		/// </summary>
		public int Int1
		{
			get { return (int)Data[ObjectDescriptors.Test.Properties.Int1.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Int1.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Int2
		/// </summary>
		public int? Int2
		{
			// Casting to int? turns a null slot into null, so this getter tolerates an unset value
			// where a plain int cast would throw. A boxed value of any type other than int still
			// fails.
			get { return (int?)Data[ObjectDescriptors.Test.Properties.Int2.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Int2.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Float1
		/// </summary>
		public double Float1
		{
			get { return (double)Data[ObjectDescriptors.Test.Properties.Float1.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Float1.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Float2
		/// </summary>
		public double? Float2
		{
			get { return (double?)Data[ObjectDescriptors.Test.Properties.Float2.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Float2.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Bit1
		/// </summary>
		public bool Bit1
		{
			get { return (bool)Data[ObjectDescriptors.Test.Properties.Bit1.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Bit1.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Bit2
		/// </summary>
		public bool? Bit2
		{
			get { return (bool?)Data[ObjectDescriptors.Test.Properties.Bit2.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Bit2.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Date1
		/// </summary>
		public DateTime Date1
		{
			get { return (DateTime)Data[ObjectDescriptors.Test.Properties.Date1.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Date1.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Date2
		/// </summary>
		public DateTime? Date2
		{
			get { return (DateTime?)Data[ObjectDescriptors.Test.Properties.Date2.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Date2.OrdinalIndex] = value; }
		}

		/// <summary>
		/// String1
		/// </summary>
		public string String1
		{
			get { return (string)Data[ObjectDescriptors.Test.Properties.String1.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.String1.OrdinalIndex] = value; }
		}

		/// <summary>
		/// String2
		/// </summary>
		public string String2
		{
			get { return (string)Data[ObjectDescriptors.Test.Properties.String2.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.String2.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Guid1
		/// </summary>
		public ObjectId Guid1
		{
			get { return (ObjectId)Data[ObjectDescriptors.Test.Properties.Guid1.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Guid1.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Guid2
		/// </summary>
		public ObjectId Guid2
		{
			get { return (ObjectId)Data[ObjectDescriptors.Test.Properties.Guid2.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Guid2.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Text1
		/// </summary>
		public string Text1
		{
			get { return (string)Data[ObjectDescriptors.Test.Properties.Text1.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Text1.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Text2
		/// </summary>
		public string Text2
		{
			get { return (string)Data[ObjectDescriptors.Test.Properties.Text2.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Text2.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Binary1
		/// </summary>
		public byte[] Binary1
		{
			get { return (byte[])Data[ObjectDescriptors.Test.Properties.Binary1.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Binary1.OrdinalIndex] = value; }
		}

		/// <summary>
		/// Binary2
		/// </summary>
		public byte[] Binary2
		{
			get { return (byte[])Data[ObjectDescriptors.Test.Properties.Binary2.OrdinalIndex]; }
			set { Data[ObjectDescriptors.Test.Properties.Binary2.OrdinalIndex] = value; }
		}


		internal override ObjectDescriptor ObjectType { get { return ObjectDescriptors.Test; } }

		protected override void InitializeDefaultValues()
		{
			// Six slots get defaults: 1, 3, 5, 7, 9 and 11. The literals are typed to match exact
			// unboxing, so 0 is an int and 0d a double. Storing a plain 0 where a double is read
			// would make the (double) cast throw.
			Data[1] = string.Empty;
			Data[3] = 0;
			Data[5] = 0d;
			Data[7] = false;
			// DateTime.Now is local time taken when the defaults are initialized, so rows
			// initialized at different moments get different default dates.
			Data[9] = DateTime.Now;
			Data[11] = string.Empty;
		}

		/// <summary>
		/// There are no child collections, so there is nothing to prepare.
		/// </summary>
		protected override void PrepareChildData(List<TypedObjectData> dataList)
		{
		}

		#endregion
	}
}
