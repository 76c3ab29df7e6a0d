using System.Diagnostics.CodeAnalysis;
using ZalneZa.Common;
using ZalneZa.Common.Database;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Resources;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Resources;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a history entry of the object type <see cref="ModelTable"/>
    /// </summary>
    public class ModelTableHistory : HistoryBase
    {
        /// <summary>
        /// A read-only snapshot of one earlier state of a ModelTable; every getter calls OnAccess
        /// before reading.
        /// </summary>
        internal ModelTableHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #region properties

        /// <summary>
        /// Gets the value for the <see cref="IDModel"/> property  
        /// </summary>
        public ObjectId IDModel
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<ObjectId>(IDModelProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="IDDatabaseProvider"/> property  
        /// </summary>
        public ObjectId IDDatabaseProvider
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<ObjectId>(IDDatabaseProviderProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="Name"/> property  
        /// </summary>
        public string Name
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<string>(NameProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="Description"/> property  
        /// </summary>
        public string Description
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<string>(DescriptionProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="Classification"/> property  
        /// </summary>
        public string Classification
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<string>(ClassificationProperty);
            }
        }

        #endregion

        #region property descriptors
		/// <summary>
        /// Represents the descriptor for the IDModel property
        /// </summary>
        private static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 1, false, 0);
        /// <summary>
        /// Represents the descriptor for the IDDatabaseProvider property
        /// </summary>
        private static readonly PropertyDescriptor IDDatabaseProviderProperty = new PropertyDescriptor("IDDatabaseProvider", 2, false, 0);
        /// <summary>
        /// Represents the descriptor for the Name property
        /// </summary>
        private static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 3, false, 50);
        /// <summary>
        /// Represents the descriptor for the Description property
        /// </summary>
        private static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 4, true, 200);
        /// <summary>
        /// Represents the descriptor for the Classification property
        /// </summary>
        private static readonly PropertyDescriptor ClassificationProperty = new PropertyDescriptor("Classification", 5, true, 50);
        #endregion
    }
}
