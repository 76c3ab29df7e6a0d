using System;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// <see cref="TestHistory" /> object represents a revision of <see cref="Test" />. History objects are read-only. A collection <see cref="TestHistories" /> contains all revisions of <see cref="Test" /> object.
	/// </summary>
	public class TestHistory : HistoryBase
	{
		/// <summary>
		/// History items are bound to the parent Test and expose getters only, reading the values
		/// stored for that revision.
		/// </summary>
		internal TestHistory(DataObjectBase parent) : base(parent) { }

	/// <summary>
		/// Gets the value of <see cref="System.String"/> meta-property.
		/// </summary>
		public string Name
		{
			get
			{
				// OnAccess runs before every read so the revision data is available before RawData
				// is used.
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.Test.Properties.Name);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="System.String"/> meta-property.
		/// </summary>
		public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.Test.Properties.Description);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="System.Int32"/> meta-property.
		/// </summary>
		public int Int1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.Test.Properties.Int1);
			}
		}

		/// <summary>
		/// Gets the value of nullable <see cref="System.Int32"/> meta-property.
		/// </summary>
		public int? Int2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int?>(ObjectDescriptors.Test.Properties.Int2);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="System.Double"/> meta-property.
		/// </summary>
		public double Float1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<double>(ObjectDescriptors.Test.Properties.Float1);
			}
		}

		/// <summary>
		/// Gets the value of nullable <see cref="System.Double"/> meta-property.
		/// </summary>
		public double? Float2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<double?>(ObjectDescriptors.Test.Properties.Float2);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="System.Boolean"/> meta-property.
		/// </summary>
		public bool Bit1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool>(ObjectDescriptors.Test.Properties.Bit1);
			}
		}

		/// <summary>
		/// Gets the value of nullable <see cref="System.Boolean"/> meta-property.
		/// </summary>
		public bool? Bit2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<bool?>(ObjectDescriptors.Test.Properties.Bit2);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="System.DateTime"/> meta-property.
		/// </summary>
		public DateTime Date1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<DateTime>(ObjectDescriptors.Test.Properties.Date1);
			}
		}

		/// <summary>
		/// Gets the value of nullable <see cref="System.DateTime"/> meta-property.
		/// </summary>
		public DateTime? Date2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<DateTime?>(ObjectDescriptors.Test.Properties.Date2);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="System.String"/> meta-property.
		/// </summary>
		public string String1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.Test.Properties.String1);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="System.String"/> meta-property.
		/// </summary>
		public string String2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.Test.Properties.String2);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="ObjectId"/> meta-property.
		/// </summary>
		public ObjectId Guid1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.Test.Properties.Guid1);
			}
		}

		/// <summary>
		/// Gets the value of <see cref="ObjectId"/> meta-property.
		/// </summary>
		public ObjectId Guid2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.Test.Properties.Guid2);
			}
		}

		/// <summary>
		/// Gets the value of lazy <see cref="System.String"/> meta-property.
		/// </summary>
		public string Text1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.Test.Properties.Text1);
			}
		}

		/// <summary>
		/// Gets the value of lazy <see cref="System.String"/> meta-property.
		/// </summary>
		public string Text2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.Test.Properties.Text2);
			}
		}

		/// <summary>
		/// Gets the value of lazy binary meta-property.
		/// </summary>
		public byte[] Binary1
		{
			get
			{
				OnAccess();
				return RawData.GetValue<byte[]>(ObjectDescriptors.Test.Properties.Binary1);
			}
		}

		/// <summary>
		/// Gets the value of lazy binary meta-property.
		/// </summary>
		public byte[] Binary2
		{
			get
			{
				OnAccess();
				return RawData.GetValue<byte[]>(ObjectDescriptors.Test.Properties.Binary2);
			}
		}
	}
}
