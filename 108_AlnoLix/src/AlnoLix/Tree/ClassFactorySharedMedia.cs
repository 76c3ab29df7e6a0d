namespace AlnoLix.Tree
{
	using AlnoLix.Tree;

	/// <summary>
	/// Factory for the shared-media types. The methods are virtual so a derived factory can
	/// substitute its own subclasses.
	/// </summary>
	public class ClassFactorySharedMedia
	{
		//*************************************************************************************
		// Implementation and supporting stuff (normally not accessed from client code)
		//*************************************************************************************
		protected internal ClassFactorySharedMedia()
		{
		}

		#region Factory functions to control the object used in the environment

			/// <summary>
			/// Creates an object of type ProjectMediaType
			///
			/// </summary>
			protected internal virtual ProjectMediaType CreateProjectMediaType(DataCollectionBase<ProjectMediaType> Parent, bool ReadOnly)
			{
				return new ProjectMediaType(Parent, ReadOnly);
			}
			/// <summary>
			/// Creates an object of type ProjectMediaTypes
			///
			/// </summary>
			protected internal virtual ProjectMediaTypes CreateProjectMediaTypes(DataObjectBase Parent, bool ReadOnly)
			{
				return new ProjectMediaTypes(Parent, ReadOnly);
			}
			/// <summary>
			/// Creates an object of type ProjectSharedMedia
			///
			/// </summary>
			protected internal virtual ProjectSharedMedia CreateProjectSharedMedia(DataCollectionBase<ProjectSharedMedia> Parent, System.Guid idIDProjectMediaType, bool ReadOnly)
			{
				// The media-type id argument is ignored here; the new object does not receive it.
				return new ProjectSharedMedia(Parent, ReadOnly);
			}
			/// <summary>
			/// Creates an object of type ProjectSharedMedias
			///
			/// </summary>
			protected internal virtual ProjectSharedMedias CreateProjectSharedMedias(DataObjectBase Parent, bool ReadOnly)
			{
				return new ProjectSharedMedias(Parent, ReadOnly);
			}
			/// <summary>
			/// Creates an object of type ProjectSharedMediaHistory
			///
			/// </summary>
			protected internal virtual ProjectSharedMediaHistory CreateProjectSharedMediaHistory(DataObjectBase Parent)
			{
				return new ProjectSharedMediaHistory(Parent);
			}
			/// <summary>
			/// Creates an object of type ProjectSharedMediaHistories
			///
			/// </summary>
			protected internal virtual ProjectSharedMediaHistories CreateProjectSharedMediaHistories()
			{
				return new ProjectSharedMediaHistories();
			}

		#endregion
	}
}
