/*
 * Builds the shared-media tree objects (media types, shared media, and their history records and
 * history collections) through virtual methods that a subclass can override to supply derived
 * types. Each method forwards its parent, and the read-only flag where present, to the matching
 * constructor; the history-collection method takes no arguments.
 */
using System;

namespace AlnoLix.Tree
{
    public class ClassFactorySharedMedia
    {
        /// <summary>
        /// Only this assembly or a subclass can create the factory.
        /// </summary>
        protected internal ClassFactorySharedMedia()
        {
        }

        protected internal virtual ProjectMediaType CreateProjectMediaType(DataCollectionBase Parent, bool ReadOnly)
        {
            return new ProjectMediaType(Parent, ReadOnly);
        }

        protected internal virtual ProjectMediaTypes CreateProjectMediaTypes(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectMediaTypes(Parent, ReadOnly);
        }

        protected internal virtual ProjectSharedMedia CreateProjectSharedMedia(DataCollectionBase Parent, Guid idIDProjectMediaType, bool ReadOnly)
        {
            return new ProjectSharedMedia(Parent, ReadOnly);
        }

        protected internal virtual ProjectSharedMedias CreateProjectSharedMedias(DataObjectBase Parent, bool ReadOnly)
        {
            return new ProjectSharedMedias(Parent, ReadOnly);
        }

        protected internal virtual ProjectSharedMediaHistory CreateProjectSharedMediaHistory(DataObjectBase Parent)
        {
            return new ProjectSharedMediaHistory(Parent);
        }

        protected internal virtual ProjectSharedMediaHistories CreateProjectSharedMediaHistories()
        {
            return new ProjectSharedMediaHistories();
        }
    }
}
