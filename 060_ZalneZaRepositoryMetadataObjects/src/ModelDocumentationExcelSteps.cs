#pragma warning disable 1591

using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects;
using ZalneZa.Repository.Metadata.Objects.View;

namespace ZalneZa.Repository.Metadata.Objects {

/// <summary>
///  Represents a strongly typed list of <see cref="ModelDocumentationExcelStep"/> objects.
/// </summary>
///<remarks>This type of collection supports the following types of views:
///<list type="bullet">
///<item><description><see cref="ViewFactory"/></description></item>
///</list>
///There are several levels of read-only collections that may be created:
///<list type="number">
///<item><description>Using this type of collection allows strongly typed access to the elements but does not guarantee that no objects can be added or removed.</description></item>
///<item><description>Creating a list of <see cref="ModelDocumentationExcelStep"/> objects using the <see cref="T:System.Collections.ObjectModel.ReadOnlyCollection`1"/> class guarantees that no new objects can be added or removed but does not guarantee that referenced objects can't be changed.</description></item>
///<item><description>Using one of the <see cref="IDataObject"/> interface collection type derived from <see cref="T:System.Collections.Generic.ICollection`1"/> guarantees that referenced objects can't be changed but allows strongly typed access to the elements.</description></item>
///<item><description>The narrowest collection level is represented by a list of <see cref="ModelDocumentationExcelStep"/> objects using the <see cref="T:System.Collections.ObjectModel.ReadOnlyCollection`1"/> class. This ensures neither new objects can be added or removed nor can any objects be changed.</description></item>
///</list></remarks>
///<Hierarchy>
///  <ParentObjectTypeReference>ModelDocumentationExcel</ParentObjectTypeReference>
///  <ReferenceName>ModelDocumentationExcelSteps</ReferenceName>
///  <ObjectName>ModelDocumentationExcelStep</ObjectName>
///  <ReferenceIDProperty>IDModelDocumentationExcel</ReferenceIDProperty>
///  <Cardinality>ManyToOne</Cardinality>
///</Hierarchy>
public class ModelDocumentationExcelSteps : DataCollectionBase<ModelDocumentationExcelStep> {
	/// <summary>
	/// Returns the cached step when the current repository user can see it, otherwise loads a fresh
	/// collection for that single id; a null or empty id yields null without touching cache or
	/// store.
	/// </summary>
	internal static ModelDocumentationExcelStep GetOrSelect(Repository repository, ObjectId id, bool checkTypeConsistency = true) {
		if(!ObjectId.IsNullOrEmpty(id)) {
			ModelDocumentationExcelStep item;
			var user = RepositoryLibraryUserContext.GetRepositoryUser(repository.Registration.Id);
			if(repository.Cache.GetObjectIfVisible(user, id, out item, checkTypeConsistency)) {
				return item;
			}
			// The factory may return null, in which case the method returns null rather than
			// throwing.
			var col = repository.Factory.CreateModelDocumentationExcelSteps();
			if(col != null) {
				col.Init(id);
				return col.GetOnlyOne();
			}
		}
		return null;
	}

	protected internal ModelDocumentationExcelSteps(DataObjectBase parent) : base(parent) {
	}

	/// <summary>
	/// Gets the <see cref="ModelDocumentationExcelStep"/> with the specified name.
	/// </summary>
	/// <param name="memberName">The name.</param>
	/// <returns>The requested <see cref="ModelDocumentationExcelStep"/> element.</returns>
	///<exception cref="MemberDoesNotExistOrIsNotAccessibleException">No member with the specified name exists or is visible in the collection.</exception>
	public ModelDocumentationExcelStep this[string memberName] {
    // Whether a missing name throws or returns null is decided by the repository's
    // IndexerThrowsException setting, so callers must handle both outcomes.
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
	/// Gets the <see cref="ModelDocumentationExcelStep"/> with the specified name.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <param name="item">The item that has been found or <value>null</value>.</param>
	/// <returns><value>true</value> if the item was found, otherwise <value>false</value>.</returns>
	public bool TryGet(string name, out ModelDocumentationExcelStep item) {
		item = Name(name);
		return item != null;
	}

	/// <summary>
	/// Gets the <see cref="ModelDocumentationExcelStep"/> with the specified name.
	/// </summary>
	/// <param name="name">The name.</param>
	/// <returns>The item that has been found or <value>null</value>.</returns>
	public ModelDocumentationExcelStep TryGet(string name){
		return Name(name);
	}

	/// <summary>
	/// Name comparison is case-insensitive by upper-casing both sides; the first match in
	/// enumeration order wins, so duplicate names differing only in case are not distinguished.
	/// </summary>
	private ModelDocumentationExcelStep Name(string membername) {
		if (membername == null)
			return null;
		foreach (var metadataObject in this) {
			// Members with a null Name are skipped and can never be found by name.
			if (metadataObject != null && metadataObject.Name != null && metadataObject.Name.ToUpper().Equals(membername.ToUpper()))
				return metadataObject;
		}
		return null;
	}


	internal override ObjectDescriptor ContentTypeDescriptor {
		get { return ModelDocumentationExcelStep.ObjectType; }
	}

	/// <summary>
	/// The id column is read as a string and rewrapped, so the stored value only needs a usable
	/// ToString.
	/// </summary>
	internal override ModelDocumentationExcelStep CreateMember(System.Collections.ArrayList data, DataLoadingType loadingType) {
		var id = new ObjectId((string)data[IdProperty.Index].ToString());
		var item = this.Repository.Factory.CreateModelDocumentationExcelStep(id);
		
            // Data is loaded only into an instance that is not yet valid, so a factory-returned
            // object that already holds data is kept unchanged and not overwritten.
            if (item != null && !item.IsValid) {
				item.InitObjectData(data, loadingType);
            }
		return item;
	}

    /// <summary>
    /// Adds a new <see cref="ModelDocumentationExcelStep"/> object to this collection.
    /// </summary>
    /// <remarks>
    /// The new object is only appended to the internal persistent storage when the <see cref="AcceptChanges"/> method is called on this collection.
    /// </remarks>
    ///<exception cref="CollectionIsReadOnlyException">Cannot add the member because the collection is read-only.</exception>
    public ModelDocumentationExcelStep Add() {
      return Add(ObjectId.NewId());
    }

    /// <summary>
    /// Adds a new <see cref="ModelDocumentationExcelStep"/> object to this collection.
    /// </summary>
    /// <param name="id">The ObjectId for the new object.</param>
    /// <remarks>
    /// The new object is only appended to the internal persistent storage when the <see cref="AcceptChanges"/> method is called on this collection.
    /// </remarks>
    ///<exception cref="CollectionIsReadOnlyException">Cannot add the member because the collection is read-only.</exception>
    public ModelDocumentationExcelStep Add(ObjectId id) {
		// Returns null rather than throwing when the factory yields no object or an already valid
		// one, for example an id that is already in use.
		ModelDocumentationExcelStep addedMember = null;
    
      if (!IsReadOnly) {
				var member = this.Repository.Factory.CreateModelDocumentationExcelStep(id);

				if (member != null && !member.IsValid) {
					member.InitNewObject();
					// The parent link must be set before the member is added so the new step
					// belongs to this collection's parent Excel export.
					member.IDModelDocumentationExcel = ParentObject.Id;
					AddMemberToCollection(member, true);
					addedMember = member;
				}
			} else
        throw new CollectionIsReadOnlyException(GetType(), ContentTypeDescriptor);
			return addedMember;
		}

    /// <summary>
    /// Notifications are ignored on read-only views and while a refresh is pending, since the
    /// refresh will reload the members anyway.
    /// </summary>
    internal void OnObjectAdded(ObjectInsertedNotification notification) {
      if (!IsReadOnly && !IsRefreshRequested) {
        var id = (ObjectId)notification.Data[IdProperty.Index];
				var member = this.Repository.Factory.CreateModelDocumentationExcelStep(id);

				if (member != null && !member.IsValid) {
					member.InitObjectData(notification);
					AddMemberToCollection(member, true);
				}
			}
		}

    /// <summary>
    /// Gets an object that can be used for advanced view implementations.
    /// </summary>
    public ModelDocumentationExcelStepsViewFactory ViewFactory {
        get {
          return new ModelDocumentationExcelStepsViewFactory(this);
        }
      }

    /// <summary>
    /// Represents a wrapper class that provides advanced view factories for the parent collection.
    /// </summary>
    public sealed class ModelDocumentationExcelStepsViewFactory : CollectionViewFactory<ModelDocumentationExcelSteps, ModelDocumentationExcelStep> {
        internal ModelDocumentationExcelStepsViewFactory(ModelDocumentationExcelSteps collection) : base(collection) {
        }

        /// <summary>
        /// Create a <see cref="ModelDocumentationExcelSteps"/> object that represents a view based on the specified filter.
        /// </summary>
        ///<remarks>Only the current collection settings and predicates are applied with the specified filter.</remarks>
        /// <param name="filter">The initial filter to apply.</param>
        /// <returns>The filtered view collection.</returns>
        /// <exception cref="ArgumentNullException">filter is null.</exception>
        public ModelDocumentationExcelSteps CreateFilteredView(SelectionFilter filter) {
          // Views are always read-only: the filter text is appended to the copied selection
          // settings of the source collection, so existing predicates still apply.
          ArgumentValidator.IsNotNull("filter", filter);

          var view = Collection.Repository.Factory.CreateModelDocumentationExcelSteps();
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
