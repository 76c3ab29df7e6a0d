/*
 * Reads past versions of a menu. The histories collection creates each entry through the
 * repository factory, passing its own Parent object. Each entry exposes read-only menu values
 * taken from its RawData, and every getter calls OnAccess before reading.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Objects.Bulk;
using ZalneZa.Repository.Metadata.Objects.View;
using ObjectDescriptor=ZalneZa.Repository.Common.Metadata.ObjectDescriptor;
using ObjectDescriptors=ZalneZa.Repository.Common.Metadata.ObjectDescriptors;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a collection of Visual Framework Menu histories
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1010:CollectionsShouldImplementGenericInterface", Justification = "By design")]
    public class VisualFrameworkMenuHistories : HistoryCollectionBase<VisualFrameworkMenuHistory>
    {
        /// <inheritdoc/>
        protected override VisualFrameworkMenuHistory CreateHistory()
        {
            // Each entry is created for the same Parent object the collection was opened for.
            return Repository.Factory.CreateVisualFrameworkMenuHistory(Repository, Parent);
        }
    }

    /// <summary>
    /// Represents a past Visual Framework Menu 
    /// </summary>
    public class VisualFrameworkMenuHistory : HistoryBase
    {
        /// <summary>
        /// The parent object is passed to HistoryBase, which holds the snapshot that the getters
        /// read from RawData.
        /// </summary>
        internal VisualFrameworkMenuHistory(DataObjectBase parent) : base(parent) {}
        
        /// <summary>
        /// Identifier of the parent Visual Framework 
        /// </summary>
        public ObjectId IDVisualFramework { get { OnAccess(); return RawData.GetValue<ObjectId>(VisualFrameworkMenu.ObjectType.Properties.IDVisualFramework); } }
        
        /// <summary>
        /// Menu ID
        /// </summary>
        public int Identifier { get { OnAccess(); return RawData.GetValue<int>(VisualFrameworkMenu.ObjectType.Properties.Identifier); } }
        
        /// <summary>
        /// Menu description
        /// </summary>
        public String Description { get { OnAccess(); return RawData.GetValue<string>(VisualFrameworkMenu.ObjectType.Properties.Description); } }
        
        /// <summary>
        /// Menu name
        /// </summary>
        public String Name { get { OnAccess(); return RawData.GetValue<string>(VisualFrameworkMenu.ObjectType.Properties.Name); } }
    }

}
