#pragma warning disable 1591

using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using ZalneZa.Repository.Metadata.Objects;

namespace ZalneZa.Repository.Metadata.Objects {

/// <summary>
///  Represents a strongly typed list of <see cref="ModelDocumentationWord"/> objects.
/// </summary>
///<remarks>This type of collection supports the following types of views:
///<list type="bullet">
///<item><description><see cref="ViewFactory"/></description></item>
///</list>
///There are several levels of read-only collections that may be created:
///<list type="number">
///<item><description>Using this type of collection allows strongly typed access to the elements but does not guarantee that no objects can be added or removed.</description></item>
///<item><description>Creating a list of <see cref="ModelDocumentationWord"/> objects using the <see cref="T:System.Collections.ObjectModel.ReadOnlyCollection`1"/> class guarantees that no new objects can be added or removed but does not guarantee that referenced objects can't be changed.</description></item>
///<item><description>Using one of the <see cref="IDataObject"/> interface collection type derived from <see cref="T:System.Collections.Generic.ICollection`1"/> guarantees that referenced objects can't be changed but allows strongly typed access to the elements.</description></item>
///<item><description>The narrowest collection level is represented by a list of <see cref="ModelDocumentationWord"/> objects using the <see cref="T:System.Collections.ObjectModel.ReadOnlyCollection`1"/> class. This ensures neither new objects can be added or removed nor can any objects be changed.</description></item>
///</list></remarks>
///<Hierarchy>
///  <ParentObjectTypeReference>Model</ParentObjectTypeReference>
///  <ReferenceName>ModelDocumentationWords</ReferenceName>
///  <ObjectName>ModelDocumentationWord</ObjectName>
///  <ReferenceIDProperty>IDModel</ReferenceIDProperty>
///  <Cardinality>ManyToOne</Cardinality>
///</Hierarchy>
public class ModelDocumentationWords : DataCollectionBase<ModelDocumentationWord> {
	/// <summary>
	/// Returns the cached Word export when the current user can see it, otherwise loads it by id; a
	/// null or empty id yields null.
	/// </summary>
	internal static ModelDocumentationWord GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
		if(!ObjectId.IsNullOrEmpty(id)) {
			ModelDocumentationWord item;
			var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			if(repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) {
				return item;
			}
			var col = repository.Factory.CreateModelDocumentationWords();
			if(col != null) {
				col.Init(id);
				return col.GetOnlyOne();
			}
		}
		return null;
	}

	protected internal ModelDocumentationWords(DataObjectBase parent) : base(parent) {
	}

	/// <summary>
	/// Gets the <see cref="ModelDocumentationWord"/> with the specified name.
	/// </summary>
	/// <param name="memberName">The name.</param>
	/// <returns>The requested <see cref="ModelDocumentationWord"/> element.</returns>
	///<exception cref="MemberDoesNotExistOrIsNotAccessibleException">No member with the specified name exists or is visible in the collection.</exception>
	public ModelDocumentationWord this[string memberName] {
    // Whether a missing name throws or returns null depends on the repository's
    // IndexerThrowsException setting.
    get {
      var member = Name(memberName);
      if (member == null && this.Repository.IndexerThrowsException)
         throw new MemberDoesNotExistOrIsNotAccessibleException(GetType(), ContentTypeDescriptor, memberName);
			return member;
		}
	}
	/// <summary>
	/// Gets a value indicating whether the collection contains an object with the specified name.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <returns><value>true</value> if the collection contains this element; otherwise, <value>false</value>.</returns>
	public bool ContainsName(string name) {
		return Name(name) != null;
	}

	/// <summary>
	/// Gets the <see cref="ModelDocumentationWord"/> with the specified name.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="item">The item that has been found or <value>null</value>.</param>
	/// <returns><value>true</value> if the item was found, otherwise <value>false</value>.</returns>
	public bool TryGet(string name, out ModelDocumentationWord item) {
		item = Name(name);
		return item != null;
	}

	/// <summary>
	/// Gets the <see cref="ModelDocumentationWord"/> with the specified name.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <returns>The item that has been found or <value>null</value>.</returns>
	public ModelDocumentationWord TryGet(string name){
		return Name(name);
	}

	/// <summary>
	/// Matching is case-insensitive via ToUpper and returns the first hit; members with a null Name
	/// are never matched.
	/// </summary>
	private ModelDocumentationWord Name(string membername) {
		if (membername == null)
			return null;
		foreach (var metadataObject in this) {
			if (metadataObject != null && metadataObject.Name != null && metadataObject.Name.ToUpper().Equals(membername.ToUpper()))
				return metadataObject;
		}
		return null;
	}


	internal override ObjectDescriptor ContentTypeDescriptor {
		get { return ModelDocumentationWord.ObjectType; }
	}

	/// <summary>
	/// Existing valid instances from the factory are returned without reloading their data.
	/// </summary>
	internal override ModelDocumentationWord CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType) {
		var id = new ObjectId((string)data[IdProperty.Index].ToString());
		var item = this.Repository.Factory.CreateModelDocumentationWord(id);
		
            if (item != null && !item.IsValid) {
				item.InitObjectData(data, loadingType);
            }
		return item;
	}

    /// <summary>
    /// Adds a new <see cref="ModelDocumentationWord"/> object to this collection.
    /// </summary>
    /// <remarks>
    /// The new object is only appended to the internal persistent storage when the <see cref="AcceptChanges"/> method is called on this collection.
    /// </remarks>
    ///<exception cref="CollectionIsReadOnlyException">Cannot add the member because the collection is read-only.</exception>
    public ModelDocumentationWord Add() {
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds a new <see cref="ModelDocumentationWord"/> object to this collection.
    /// </summary>
    /// <param name="id">The ObjectId for the new object.</param>
    /// <remarks>
    /// The new object is only appended to the internal persistent storage when the <see cref="AcceptChanges"/> method is called on this collection.
    /// </remarks>
    ///<exception cref="CollectionIsReadOnlyException">Cannot add the member because the collection is read-only.</exception>
    public ModelDocumentationWord Add(ObjectId id) {
		// Returns null when the factory yields nothing or an already valid object, so a duplicate
		// id does not raise an error here.
		ModelDocumentationWord addedMember = null;
    
      if (!IsReadOnly) {
				var member = this.Repository.Factory.CreateModelDocumentationWord(id);

				if (member != null && !member.IsValid) {
					member.InitNewObject();
					// The parent model id is set before adding, tying the new export to this
					// collection's model.
					member.IDModel = ParentObject.Id;
					AddMemberToCollection(member, true);
					addedMember = member;
				}
			} else
        throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			return addedMember;
		}

    /// <summary>
    /// Skipped on read-only views and when a refresh is requested, since the reload will pick up
    /// the new object.
    /// </summary>
    internal void OnObjectAdded(ObjectInsertedNotification notification) {
      if (!IsReadOnly && !IsRefreshRequested) {
        var id = (ObjectId)notification.Data[IdProperty.Index];
				var member = this.Repository.Factory.CreateModelDocumentationWord(id);

				if (member != null && !member.IsValid) {
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}

    /// <summary>
    /// Gets an object that can be used for advanced view implementations.
    /// </summary>
    public ModelDocumentationWordsViewFactory ViewFactory {
        get {
          return new ModelDocumentationWordsViewFactory(this);
        }
      }

    /// <summary>
    /// Represents a wrapper class that provides advanced view factories for the parent collection.
    /// </summary>
    public sealed class ModelDocumentationWordsViewFactory : CollectionViewFactory<ModelDocumentationWords, ModelDocumentationWord> {
        internal ModelDocumentationWordsViewFactory(ModelDocumentationWords collection) : base(collection) {
        }

        /// <summary>
        /// Create a <see cref="ModelDocumentationWords"/> object that represents a view based on the specified filter.
        /// </summary>
        ///<remarks>Only the current collection settings and predicates are applied with the specified filter.</remarks>
        /// <param name="filter">The initial filter to apply.</param>
        /// <returns>The filtered view collection.</returns>
        /// <exception cref="ArgumentNullException">filter is null.</exception>
        public ModelDocumentationWords CreateFilteredView(SelectionFilter filter) {
          // The resulting view keeps the source collection's settings, adds the filter text, and
          // is always read-only.
          ArgumentValidator.IsNotNull("filter", filter);

          var view = Collection.Repository.Factory.CreateModelDocumentationWords();
          if (view != null) {
            view.Init(this.Collection);
            view.SelectionSettings.CustomFilters.Add(filter.ToString());
            view.IsReadOnly = true;
          }
          return view;
        }
      }
  }
}
#pragma warning restore 1591
