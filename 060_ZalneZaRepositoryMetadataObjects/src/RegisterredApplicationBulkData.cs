/*
 * Holds the column values of one RegisterredApplication row for a bulk operation in the base
 * class's Data slots. Name, Description and Key read and write those slots at the ordinal indexes
 * that the RegisterredApplication descriptor gives. The row has no child collections, so its
 * child-preparation hook is empty.
 */
using System;
using System.Collections.Generic;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts;
using ZalneZa.Repository.Metadata.Objects.Bulk;

namespace ZalneZa.Repository.Metadata.Objects
{
    public sealed class RegisterredApplicationBulkData : BulkDataBase
    {
		#region Constructors

        internal RegisterredApplicationBulkData(int parentIndex, Func<ObjectId> parentGetter)
        	: base(4, parentIndex, parentGetter)
        {
        }

        #endregion Constructors

		#region Properties

        public String Name
        {
            get { return (String)Data[ObjectDescriptors.RegisterredApplication.Properties.Name.OrdinalIndex]; }
            set { Data[ObjectDescriptors.RegisterredApplication.Properties.Name.OrdinalIndex] = value; }
        }

		public String Description
        {
            get { return (String)Data[ObjectDescriptors.RegisterredApplication.Properties.Description.OrdinalIndex]; }
            set { Data[ObjectDescriptors.RegisterredApplication.Properties.Description.OrdinalIndex] = value; }
        }

		public String Key
        {
            get { return (String)Data[ObjectDescriptors.RegisterredApplication.Properties.Key.OrdinalIndex]; }
            set { Data[ObjectDescriptors.RegisterredApplication.Properties.Key.OrdinalIndex] = value; }
        }

		internal override ObjectDescriptor ObjectType
        {
            get { return ObjectDescriptors.RegisterredApplication; }
        }

		#endregion Properties

        #region Methods

		/// <summary>
		/// Writes defaults by raw slot position rather than by the descriptor ordinals the
		/// properties use. The two agree only while the descriptor keeps slots 1 and 3 on the
		/// columns meant to start as empty strings.
		/// </summary>
		protected override void InitializeDefaultValues()
        {
			Data[1] = string.Empty;
			Data[3] = string.Empty;
		}

		protected override void PrepareChildData(List<TypedObjectData> dataList)
        {
		}

		#endregion Methods
    }
}
