/*
 * Supplies extended types for each shared medium and for the media collection.
 */
using System;
using AlnoLix.Tree;

namespace QuateTo.ObjectModel
{
	sealed class ClassFactorySharedMediumEx : ClassFactorySharedMedia
	{
		/// <summary>
		/// The media type id and readOnly are not used, so every medium gets the same type.
		/// </summary>
		protected override ProjectSharedMedia CreateProjectSharedMedia(DataCollectionBase parent, Guid idIDProjectMediaType, bool readOnly)
		{
			return new ProjectSharedMediumEx(parent);
		}

		protected override ProjectSharedMedias CreateProjectSharedMedias(DataObjectBase parent, bool readOnly)
		{
			return new ProjectSharedMediasEx(parent);
		}
	}
}
