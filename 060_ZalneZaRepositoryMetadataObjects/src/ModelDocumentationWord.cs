#pragma warning disable 1591

using System;
using System.Collections;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using ZalneZa.Repository.Metadata.Objects.View;
using PostSharp.Aspects;


namespace ZalneZa.Repository.Metadata.Objects {
/// <summary>
/// A Word documentation export of a model; its parent is the model referenced by IDModel.
/// </summary>
public class ModelDocumentationWord : DataObjectBase {
	// This is an unsealed class by requirement but should not be inherited.
	
	protected internal ModelDocumentationWord() {
	}



	/// <summary>
	/// Gets the value for the object name that is used as an identification within messages.
	/// </summary>
  public override string IdentificationName {
		get {
      return GetValue<string>(NameProperty);
    }
  }

	internal override ObjectDescriptor ObjectTypeDescriptor {
		get { return ModelDocumentationWord.ObjectType; }
	}

	internal override PropertyDescriptor[] PropertyDescriptors {
		get { return AllDescriptors; }
	}

	internal override int InitialCapacity {
		get { return 10; }
	}

	internal override void Cleanup(){
		RawData.Invalidate();
	}

	// <summary>
	// Invalidates all collection (related to this DataObject instance) data and frees all associated collection data resources.
	// </summary>
	// <param name="recursive"><c>true</c> if child objects should be invalidate, otherwise <c>false</c>.</param>
	// <param name="keepPrivateData"><c>true</c> if this object is going to be persisted, otherwise <c>false</c>.</param>
	// <param name="invalidationType">the reason of invalidation.</param>
	internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType){
	
	}

	protected override void FreeChildUnchangedLazyProperties() {
	
	}

	internal override void OnChildObjectAdded(ObjectInsertedNotification notification){
		
	}

	internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection) {
	
		return false;
	}

	/// <summary>
	/// Only valid objects that are checked out or new are written; no child collections exist, so
	/// the recursive flag has no effect here.
	/// </summary>
	internal override bool UpdateWithChildCollections(bool recursive, bool throwException) {
		if (IsValid) {
			if (IsCheckedout || IsNew) {
				if (!Update(throwException))
					return false;
			}
		}
		
		return true;
	}

	/// <summary>
	/// A null parent counts as a match; otherwise the parent is matched against the IDModel value
	/// as seen by the given user.
	/// </summary>
	internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject) {
		if (parentObject == null)
			return true;
		if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDModelProperty))
			return true;
		return false;
	}
	
	internal override void OnObjectParentChanged(UserDescriptor user) {
		ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDModelProperty));
	}

    /// <summary>
    /// Gets the history object for this class.
    /// </summary>
    public ModelDocumentationWordHistories History {
      get {
          return Repository.Factory.CreateModelDocumentationWordHistories(Repository, this);
        }
    }
   
    /// <summary>
    /// Name property.
    /// </summary>
    public string Name {
      get {
        return GetValue<string>(NameProperty);
      }
      set {
        ValidatePropertyValue(NameProperty, value, "Name");
        SetValue(NameProperty, value);
      }
    }

    /// <summary>
    /// Description property.
    /// </summary>
    public string Description {
      get {
        return GetValue<string>(DescriptionProperty);
      }
      set {
        ValidatePropertyValue(DescriptionProperty, value, "Description");
        SetValue(DescriptionProperty, value);
      }
    }

    /// <summary>
    /// DestinationFilename property.
    /// </summary>
    public string DestinationFilename {
      get {
        return GetValue<string>(DestinationFilenameProperty);
      }
      set {
        ValidatePropertyValue(DestinationFilenameProperty, value, "DestinationFilename");
        SetValue(DestinationFilenameProperty, value);
      }
    }

    /// <summary>
    /// Templatename property.
    /// </summary>
    public string Templatename {
      get {
        return GetValue<string>(TemplatenameProperty);
      }
      set {
        ValidatePropertyValue(TemplatenameProperty, value, "Templatename");
        SetValue(TemplatenameProperty, value);
      }
    }

    /// <summary>
    /// Columnsize property.
    /// </summary>
    public string Columnsize {
      get {
        return GetValue<string>(ColumnsizeProperty);
      }
      set {
        ValidatePropertyValue(ColumnsizeProperty, value, "Columnsize");
        SetValue(ColumnsizeProperty, value);
      }
    }

    /// <summary>
    /// Header property.
    /// </summary>
    public string Header {
      get {
        return GetValue<string>(HeaderProperty);
      }
      set {
        ValidatePropertyValue(HeaderProperty, value, "Header");
        SetValue(HeaderProperty, value);
      }
    }

    /// <summary>
    /// IDModel property.
    /// </summary>
    public ObjectId IDModel {
      get {
        return GetValue<ObjectId>(IDModelProperty);
      }
      set { 
        ValidatePropertyValue(IDModelProperty, value, "IDModel");
        SetValue(IDModelProperty, value);
				// Changing IDModel moves the object to another parent, so the parent bookkeeping
				// must run after the value is stored.
				OnObjectParentChanged(CurrentUser);
      }
    }
    /// <summary>
    /// Model property reference.
    /// </summary>
    ///<exception cref="ObjectDoesNotExistException">The object does not exist or is not visible within this repository.</exception>
    public Model Model {
      get {
        return Models.GetOrSelect(this.Repository, GetValue<ObjectId>(IDModelProperty));
			}
    }
    /// <summary>
    /// IDProjectCommand property.
    /// </summary>
    public ObjectId ProjectCommandID {
      get {
        return GetValue<ObjectId>(IDProjectCommandProperty);
      }
      internal set { 
        SetValue(IDProjectCommandProperty, value);
      }
    }
    /// <summary>
    /// ProjectCommand property assignment.
    /// </summary>
    ///<exception cref="ObjectDoesNotExistException">The object does not exist or is not visible within this repository.</exception>
    public ProjectCommand ProjectCommand {
      get {
        return ProjectCommands.GetOrSelect(this.Repository, GetValue<ObjectId>(IDProjectCommandProperty));
			}
      set {
        ValidateObjectPropertyValue(IDProjectCommandProperty, value, "ProjectCommand");
				// Assigning null clears the reference instead of throwing.
				var valueId = value != null ? value.Id : null;
        SetValue(IDProjectCommandProperty, valueId);
      }
    }
    /// <summary>
    /// IDModelSQLList property.
    /// </summary>
    public ObjectId ModelSQLListID {
      get {
        return GetValue<ObjectId>(IDModelSQLListProperty);
      }
      internal set { 
        SetValue(IDModelSQLListProperty, value);
      }
    }
    /// <summary>
    /// ModelSQLList property assignment.
    /// </summary>
    ///<exception cref="ObjectDoesNotExistException">The object does not exist or is not visible within this repository.</exception>
    public ModelSQLList ModelSQLList {
      get {
        return ModelSQLLists.GetOrSelect(this.Repository, GetValue<ObjectId>(IDModelSQLListProperty));
			}
      set {
        ValidateObjectPropertyValue(IDModelSQLListProperty, value, "ModelSQLList");
				var valueId = value != null ? value.Id : null;
        SetValue(IDModelSQLListProperty, valueId);
      }
    }
        /// <summary>
        /// Only Name gets a default; the nullable text fields and the ids start unset.
        /// </summary>
        internal override void InitializeDefaultValues(ArrayList data) {
            data[NameProperty.Index] = string.Empty;
        }

  #region Property Descriptors

  /// <summary>
  /// Property descriptor for the Name property.
  /// </summary>
  public static readonly PropertyDescriptor NameProperty = new PropertyDescriptor("Name", 1, false, 50);

  /// <summary>
  /// Property descriptor for the Description property.
  /// </summary>
  public static readonly PropertyDescriptor DescriptionProperty = new PropertyDescriptor("Description", 2, true, 200);

  /// <summary>
  /// Property descriptor for the DestinationFilename property.
  /// </summary>
  public static readonly PropertyDescriptor DestinationFilenameProperty = new PropertyDescriptor("DestinationFilename", 3, true, 255);

  /// <summary>
  /// Property descriptor for the Templatename property.
  /// </summary>
  public static readonly PropertyDescriptor TemplatenameProperty = new PropertyDescriptor("Templatename", 4, true, 255);

  /// <summary>
  /// Property descriptor for the Columnsize property.
  /// </summary>
  public static readonly PropertyDescriptor ColumnsizeProperty = new PropertyDescriptor("Columnsize", 5, true, 255);

  /// <summary>
  /// Property descriptor for the Header property.
  /// </summary>
  public static readonly PropertyDescriptor HeaderProperty = new PropertyDescriptor("Header", 6, true, 255);

  /// <summary>
  /// Property descriptor for the IDModel property.
  /// </summary>
  public static readonly PropertyDescriptor IDModelProperty = new PropertyDescriptor("IDModel", 7, false);

  /// <summary>
  /// Property descriptor for the IDProjectCommand property.
  /// </summary>
  public static readonly PropertyDescriptor IDProjectCommandProperty = new PropertyDescriptor("IDProjectCommand", 8, true);

  /// <summary>
  /// Property descriptor for the IDModelSQLList property.
  /// </summary>
  public static readonly PropertyDescriptor IDModelSQLListProperty = new PropertyDescriptor("IDModelSQLList", 9, true);

	/// <summary>
	/// Object descriptor.
	/// </summary>
	public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ModelDocumentationWord", "ModelDocumentationWord", IDModelProperty, null);

	/// <summary>
	/// Order must match the property indexes 1 to 9 used by the descriptors.
	/// </summary>
	private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { NameProperty, DescriptionProperty, DestinationFilenameProperty, TemplatenameProperty, ColumnsizeProperty, HeaderProperty, IDModelProperty, IDProjectCommandProperty, IDModelSQLListProperty };
  
  #endregion
}
}
#pragma warning restore 1591
