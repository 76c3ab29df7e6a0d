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
    /// Represents a history entry of the object type <see cref="ModelSubcubeStep"/>
    /// </summary>
    public class ModelSubcubeStepHistory : HistoryBase
    {
        /// <summary>
        /// An entry is read-only: it exposes the stored values of one earlier state of a
        /// ModelSubcubeStep.
        /// </summary>
        internal ModelSubcubeStepHistory(DataObjectBase parent)
            : base(parent)
        {
        }
        #region properties

        /// <summary>
        /// Gets the value for the <see cref="Ordinal"/> property  
        /// </summary>
        public int Ordinal
        {
            get
            {
                // OnAccess runs before each read, ahead of any access to RawData.
                OnAccess(); 
                return RawData.GetValue<int>(OrdinalProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="IDModelSubcube"/> property  
        /// </summary>
        public ObjectId IDModelSubcube
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<ObjectId>(IDModelSubcubeProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="IDProjectCommand"/> property  
        /// </summary>
        public ObjectId IDProjectCommand
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<ObjectId>(IDProjectCommandProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="MDXElementColumnSource"/> property  
        /// </summary>
        public string MDXElementColumnSource
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<string>(MDXElementColumnSourceProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="MDXElementRowSource"/> property  
        /// </summary>
        public string MDXElementRowSource
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<string>(MDXElementRowSourceProperty);
            }
        }


        /// <summary>
        /// Gets the value for the <see cref="MDXSlicerMap"/> property  
        /// </summary>
        public string MDXSlicerMap
        {
            get
            {
                OnAccess(); 
                return RawData.GetValue<string>(MDXSlicerMapProperty);
            }
        }

        #endregion

        #region property descriptors
		/// <summary>
        /// Represents the descriptor for the Ordinal property
        /// </summary>
        private static readonly PropertyDescriptor OrdinalProperty = new PropertyDescriptor("Ordinal", 1, false, 0);
        /// <summary>
        /// Represents the descriptor for the IDModelSubcube property
        /// </summary>
        private static readonly PropertyDescriptor IDModelSubcubeProperty = new PropertyDescriptor("IDModelSubcube", 2, false, 0);
        /// <summary>
        /// Represents the descriptor for the IDProjectCommand property
        /// </summary>
        private static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 3, true, 0);
        /// <summary>
        /// Represents the descriptor for the MDXElementColumnSource property
        /// </summary>
        private static readonly PropertyDescriptor MDXElementColumnSourceProperty = new PropertyDescriptor("MDXElementColumnSource", 4, true, 255);
        /// <summary>
        /// Represents the descriptor for the MDXElementRowSource property
        /// </summary>
        private static readonly PropertyDescriptor MDXElementRowSourceProperty = new PropertyDescriptor("MDXElementRowSource", 5, true, 255);
        /// <summary>
        /// Represents the descriptor for the MDXSlicerMap property
        /// </summary>
        private static readonly PropertyDescriptor MDXSlicerMapProperty = new PropertyDescriptor("MDXSlicerMap", 6, true, 2000);
        #endregion
    }
}
