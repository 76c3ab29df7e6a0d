using System;

namespace EltaNor.Common
{
    /// <summary>
    /// What an import or paste hands to IImportCallback when an object of that name exists: the
    /// callback chooses the ImportAction and, for a rename, sets NewObjectName.
    /// </summary>
    public class ImportedObjectInformation
    {
        public ImportedObjectInformation(ContextObjectType objectType, string objectName, bool canBeReplaced,
            bool hasDifferentParent, Func<string, bool> canBeRenamed)
        {
            ObjectType = objectType;
            ObjectName = objectName;
            NewObjectName = objectName;
            CanBeReplaced = canBeReplaced;
            HasDifferentParent = hasDifferentParent;
            CanBeRenamed = canBeRenamed;
        }

        public ContextObjectType ObjectType { get; private set; }

        public StringIDType StringObjectType { get; private set; }

        public string ObjectName { get; private set; }

        public string NewObjectName { get; set; }

        public bool CanBeReplaced { get; private set; }

        public bool HasDifferentParent { get; private set; }

        /// <summary>Tells whether a proposed new name is free; null when any name is.</summary>
        public Func<string, bool> CanBeRenamed { get; private set; }
    }
}
