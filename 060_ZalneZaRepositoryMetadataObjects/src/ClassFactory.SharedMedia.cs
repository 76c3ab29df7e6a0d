using ZalneZa.Common;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts;
namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Factory class that creates instances of objects in the ZalneZa.Repository.Metadata.Objects namespace.
    /// </summary>
    public class ClassFactorySharedMedia
    {
        /// <summary>
        /// Protected constructor for morph base classes.
        /// </summary>
        protected internal ClassFactorySharedMedia()
        {
        }

        /// <summary>
        /// Creates instances of <see cref="ProjectMediaType"/> class.
        /// </summary>
        /// <returns>ProjectMediaType</returns>
        protected internal virtual ProjectMediaType CreateProjectMediaType()
        {
            // Media types get only an entry and a collection here. This factory offers no history
            // methods for them.
            return new ProjectMediaType();
        }
        /// <summary>
        /// Create instances of the ProjectMediaTypes class.
        /// </summary>
        /// <param name="parent">ProjectMediaTypes</param>
        /// <returns>ProjectMediaTypes</returns>
        protected internal virtual ProjectMediaTypes CreateProjectMediaTypes(DataObjectBase parent)
        {
            // The parent is passed through unchanged to the collection.
            return new ProjectMediaTypes(parent);
        }
        /// <summary>
        /// Creates instances of <see cref="ProjectSharedMedia"/> class.
        /// </summary>
        /// <returns>ProjectSharedMedia</returns>
        protected internal virtual ProjectSharedMedia CreateProjectSharedMedia(ObjectId idIDProjectMediaType)
        {
            // Each call returns a new, separate shared-media entry. Overrides receive the
            // media-type id as an argument and can use it when building a subclass.
            return new ProjectSharedMedia();
        }
        /// <summary>
        /// Create instances of the ProjectSharedMedias class.
        /// </summary>
        /// <param name="parent">ProjectSharedMedias</param>
        /// <returns>ProjectSharedMedias</returns>
        protected internal virtual ProjectSharedMedias CreateProjectSharedMedias(DataObjectBase parent)
        {
            // The collection is bound to the caller's parent.
            return new ProjectSharedMedias(parent);
        }
        /// <summary>
        /// Create instances of the ProjectSharedMediaHistory class.
        /// </summary>
        /// <param name="parent">ProjectSharedMediaHistory</param>
        /// <returns>ProjectSharedMediaHistory</returns>
        protected internal virtual ProjectSharedMediaHistory CreateProjectSharedMediaHistory(DataObjectBase parent)
        {
            // The parent is forwarded as given to the history record.
            return new ProjectSharedMediaHistory(parent);
        }
        /// <summary>
        /// Create instances of the ProjectSharedMediaHistories class.
        /// </summary>
        /// <returns>ProjectSharedMediaHistories</returns>
        protected internal virtual ProjectSharedMediaHistories CreateProjectSharedMediaHistories()
        {
            // A parentless history collection is built on each call.
            return new ProjectSharedMediaHistories();
        }

        /// <summary>
        /// Creates instances of <see cref="ProjectVisualizationObject"/> class.
        /// </summary>
        /// <returns>ProjectVisualizationObject</returns>
        protected internal virtual ProjectVisualizationObject CreateProjectVisualizationObject()
        {
            // Each call returns a new visualization object.
            return new ProjectVisualizationObject();
        }
        /// <summary>
        /// Create instances of the ProjectVisualizationObjects class.
        /// </summary>
        /// <param name="parent">ProjectVisualizationObjects</param>
        /// <returns>ProjectVisualizationObjects</returns>
        protected internal virtual ProjectVisualizationObjects CreateProjectVisualizationObjects(DataObjectBase parent)
        {
            // The collection's owner is the parent passed in.
            return new ProjectVisualizationObjects(parent);
        }
        /// <summary>
        /// Create instances of the ProjectVisualizationObjectHistory class.
        /// </summary>
        /// <param name="parent">ProjectVisualizationObjectHistory</param>
        /// <returns>ProjectVisualizationObjectHistory</returns>
        protected internal virtual ProjectVisualizationObjectHistory CreateProjectVisualizationObjectHistory(DataObjectBase parent)
        {
            // The history record is bound to the given parent.
            return new ProjectVisualizationObjectHistory(parent);
        }
        /// <summary>
        /// Create instances of the ProjectVisualizationObjectHistories class.
        /// </summary>
        /// <returns>ProjectVisualizationObjectHistories</returns>
        protected internal virtual ProjectVisualizationObjectHistories CreateProjectVisualizationObjectHistories()
        {
            // A new history collection is built without a parent.
            return new ProjectVisualizationObjectHistories();
        }


    }
}
