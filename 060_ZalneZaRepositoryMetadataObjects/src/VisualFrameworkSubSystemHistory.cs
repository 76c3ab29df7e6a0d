/*
 * Holds read-only history records for a subsystem. The history collection creates its entries
 * through the repository factory, bound to the subsystem that owns the collection. Each entry
 * exposes the same six values as the live object, read from its own raw data through the
 * VisualFrameworkSubSystem descriptor. Every getter calls OnAccess before reading.
 */
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using PostSharp.Patterns.Recording;
using System;
using System.Runtime.Serialization;

namespace ZalneZa.Repository.Metadata.Objects
{
    [Recordable]
    [CollectionDataContract]
    public class VisualFrameworkSubSystemHistories : HistoryCollectionBase<VisualFrameworkSubSystemHistory>
    {
        /// <summary>
        /// Entries are created with the collection's Repository and Parent, so every history entry
        /// is tied to the subsystem the collection was opened from.
        /// </summary>
        protected override VisualFrameworkSubSystemHistory CreateHistory()
        {
            return Repository.Factory.CreateVisualFrameworkSubSystemHistory(Repository, Parent);
        }
    }

    [Recordable]
    [DataContract()]
    public class VisualFrameworkSubSystemHistory : HistoryBase
    {
        /// <summary>
        /// The constructor is internal and only passes the parent to HistoryBase, so entries come
        /// from the factory and not from callers outside the assembly.
        /// </summary>
        internal VisualFrameworkSubSystemHistory(DataObjectBase parent)
            : base(parent)
        {
        }

        /// <summary> Gets the IDVisualFramework.</summary>
        public ObjectId IDVisualFramework
        {
            // OnAccess runs before each slot read, so whatever the base class does on access
            // happens before any value is returned.
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkSubSystem.Properties.IDVisualFramework); }
        }

        /// <summary> Gets the AssemblyName.</summary>
        public String AssemblyName
        {
            get { OnAccess(); return RawData.GetValue<String>(ObjectDescriptors.VisualFrameworkSubSystem.Properties.AssemblyName); }
        }

        /// <summary> Gets the Description.</summary>
        public String Description
        {
            get { OnAccess(); return RawData.GetValue<String>(ObjectDescriptors.VisualFrameworkSubSystem.Properties.Description); }
        }

        /// <summary> Gets the Identifier.</summary>
        public Int32 Identifier
        {
            get { OnAccess(); return RawData.GetValue<Int32>(ObjectDescriptors.VisualFrameworkSubSystem.Properties.Identifier); }
        }

        /// <summary> Gets the Name.</summary>
        public String Name
        {
            get { OnAccess(); return RawData.GetValue<String>(ObjectDescriptors.VisualFrameworkSubSystem.Properties.Name); }
        }

        /// <summary> Gets the IDParentSubSystem.</summary>
        public ObjectId IDParentSubSystem
        {
            get { OnAccess(); return RawData.GetValue<ObjectId>(ObjectDescriptors.VisualFrameworkSubSystem.Properties.IDParentSubSystem); }
        }
    }
}
