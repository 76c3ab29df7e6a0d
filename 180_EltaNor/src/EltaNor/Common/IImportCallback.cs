using EltaNor.Common;

namespace EltaNor.Common
{
    /// <summary>
    /// Represents a callback interface for handling the uniquename conflicts while importing
    /// </summary>
    public interface IImportCallback
    {
        /// <summary>
        /// Called for each imported object whose unique name already exists. The returned
        /// ImportAction decides what happens to it.
        /// </summary>
        ImportAction ImportingObject(ImportedObjectInformation data);

    }
}
