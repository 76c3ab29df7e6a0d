/*
 * Shows one stored version of a DatabaseProviderDataType as read-only properties that mirror the
 * live object's fields. Every getter calls OnAccess before it reads RawData. All reads go through
 * ObjectDescriptors.DatabaseProviderDataType, so each value comes from the same position the live
 * object writes. Text fields come back as strings and the width and precision as ints, typed the
 * same way as the live getters.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects 
{
	/// <summary>
	/// One stored version of a DatabaseProviderDataType.
	/// </summary>
	public class DatabaseProviderDataTypeHistory : HistoryBase
	{
        /// <summary>
        /// The parent passed to the base is the live data type whose past versions this entry
        /// holds.
        /// </summary>
        internal DatabaseProviderDataTypeHistory(DataObjectBase parent)
            : base(parent)
		{
		}

        public ObjectId IDDatabaseProvider
		{
			get
			{
				OnAccess();
				return RawData.GetValue<ObjectId>(ObjectDescriptors.DatabaseProviderDataType.Properties.IDDatabaseProvider);
			}
		}

        public string Name
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.DatabaseProviderDataType.Properties.Name);
			}
		}

        public string Description
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.DatabaseProviderDataType.Properties.Description);
			}
		}

        public string NativeTypeName
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.DatabaseProviderDataType.Properties.NativeTypeName);
			}
		}

        public int DefaultWidth
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.DatabaseProviderDataType.Properties.DefaultWidth);
			}
		}

        public int DefaultPrecision
		{
			get
			{
				OnAccess();
				return RawData.GetValue<int>(ObjectDescriptors.DatabaseProviderDataType.Properties.DefaultPrecision);
			}
		}

        public string SQLDefinition
		{
			get
			{
				OnAccess();
				return RawData.GetValue<string>(ObjectDescriptors.DatabaseProviderDataType.Properties.SQLDefinition);
			}
		}
	}
}
