using QuateTo.Tools.Xml;
namespace QuateTo.ObjectModel
{
  using System;
  using System.Collections.Generic;
  using AlnoLix.ObjectModel;
  using AlnoLix.Tree;
  using EltaNor.Common;

  /// <summary>
  /// A multilingual string (multiple translations are supported).
  /// </summary>
  internal sealed class ProjectSharedStringEx : ProjectSharedString, IString, IRepositoryObject, IRepositoryObjectServiceProvider, ICheckable
  {
    #region Fields

    /// <summary>
    /// The cached text for performance.
    /// </summary>
    private String cachedText;

    //The context object associated with the object.
    private ProjectSharedStringContextObject contextObject;

    /// <summary>
    /// Object reference for the history collection (built lazily).
    /// </summary>
    private SharedStringHistoryCollection history;

    #endregion

    #region Construction

    /// <summary>
    /// Initializes a new instance of the <see cref="ProjectSharedStringEx"/> class.
    /// </summary>
    /// <param name="parent">The parent project for the multilingual string.</param>
    public ProjectSharedStringEx(DataCollectionBase parent) : base(parent, false)
    { }

    #endregion

    #region IString Members

    #region IString Discoverable Public Members

    /// <summary>
    /// Gets or sets the value for name.
    /// </summary>
    /// <value>The name of the object.</value>
    /// <exception cref="ArgumentException">Thrown if the value exceeds the maximum length.</exception>
    public String Name
    {
      get { return base.Name; }
      set
      {
        // The length check runs before CheckOut, so a value that fails the check does not leave
        // the object checked out.
        MaxValues.EnsureStringMaxLength(ref value, 50,
          ((Project as IProject).Parent.Parent.Parent.ApplicationLog));
        CheckOut();
        base.Name = value;
      }
    }


    /// <summary>
    /// Gets or sets the value for description.
    /// </summary>
    /// <value>A textual description of the object.</value>
    /// <exception cref="ArgumentException">Thrown if the value exceeds the maximum length.</exception>
    public String Description
    {
      get { return base.Description; }
      set
      {
        MaxValues.EnsureStringMaxLength(ref value, 200,
          ((Project as IProject).Parent.Parent.Parent.ApplicationLog));
        CheckOut();
        base.Description = value;
      }
    }

    #endregion

    /// <summary>
    /// Gets the type of the string.
    /// </summary>
    /// <value>The type of the string.</value>
    public StringType Type
    {
      get { return ProjectSharedStringTypeEnum.ReportingValue(); }
    }

    /// <summary>
    /// Gets the language in which the string was created.
    /// </summary>
    /// <value>The language in which the string was created.</value>
    public ILanguage DefaultLanguage
    {
      get { return this.CreatorLanguage as ILanguage; }
    }

    /// <summary>
    /// Gets or sets the text in the current session's language.
    /// </summary>
    /// <value>The text in the current session's language.</value>
    public String LocalizedText
    {
      get
      {
        // A null cachedText means "not loaded yet"; the getter replaces a null result with an
        // empty string, so an empty string is itself a cached value.
        if (this.cachedText != null)
        {
          return this.cachedText;
        }

        // The first read on a project with no shared string culture sets that culture from the
        // common subsystem's language, before the value is looked up. Later reads keep it, even if
        // the session language changes.
        if (String.IsNullOrEmpty(this.Project.SharedStringCulture))
        {
          ICommonSubSystem subSystem =
            (this.Project as IProject).SubSystems[SubSystemType.Common] as ICommonSubSystem;
          this.Project.SharedStringCulture = subSystem.Language.Culture;
        }

        this.cachedText = this.GetStringValue();

        // With no text for the culture, this stores an empty string rather than null, so a missing
        // translation is cached and not looked up again on every read.
        if (this.cachedText == null)
        {
          this.cachedText = "";
        }

        return this.cachedText;
      }
      set
      {
        // Texts are limited to 255 characters. No application log is passed here, unlike for Name
        // and Description.
        MaxValues.EnsureStringMaxLength(ref value, 255, null);
                
        ICommonSubSystem subSystem =
          (this.Project as IProject).SubSystems[SubSystemType.Common] as ICommonSubSystem;
        ILanguage currentLanguage = subSystem.Language;
        
        ProjectSharedStringValueEx currentValue = this.Texts[currentLanguage] as ProjectSharedStringValueEx;
        // Only the session language's text is touched. With no text for that language yet, a new
        // text is added; otherwise the existing text is checked out before it is changed.
        if (currentValue == null)
        {
          this.Texts.Add(currentLanguage, value);
        }
        else
        {
          currentValue.AssureCheckedOut();
          currentValue.Text = value;
        }

        // This caches the value left after the length check, so a later read matches what was
        // stored without a lookup.
        this.cachedText = value;
      }
    }

    /// <summary>
    /// Gets the permissions of the current user on the object.
    /// </summary>
    /// <value>The permissions of the current user on the object.</value>
    public ObjectPermissionAccess Permission
    {
      get { return DWCoreObjectUpdater.GetChildPermissions(Project); }
    }

    /// <summary>
    /// Gets the check status of the object.
    /// </summary>
    /// <value>CheckOut, CheckIn or UndoCheckOut.</value>
    public CheckStatus CheckStatus
    {
      get { return DWCoreObjectUpdater.GetCheckStatus(this); }
    }

    /// <summary>
    /// Gets the account name of the user who most recently checked out the object.
    /// </summary>
    /// <value>The account name of the user who most recently checked out the object.</value>
    public String CheckedOutBy
    {
      get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
    }

    /// <summary>
    /// Determines whether the object has a new parent since it was last saved.
    /// </summary>
    /// <value><c>true</c> if this instance has a new parent; otherwise, <c>false</c>.</value>
    public bool HasNewParent
    {
      // This always returns false.
      get { return false; }
    }

    /// <summary>
    /// Indicates whether the object is deleted.
    /// </summary>
    /// <value><c>true</c> if the object is deleted; otherwise, <c>false</c>.</value>
    public bool IsDeleted
    {
      get { return DWCoreObjectUpdater.IsDeleted(this); }
    }

    /// <summary>
    /// Indicates whether the object is new and unsaved.
    /// </summary>
    /// <value><c>true</c> if the object is new; otherwise, <c>false</c>.</value>
    public bool IsNew
    {
      get { return DWCoreObjectUpdater.IsNew(this, false); }
    }

    /// <summary>
    /// Gets the context object of the object.
    /// </summary>
    /// <value>The context object of the object.</value>
    public IContextObject ContextObject
    {
      get
      {
        if (this.contextObject == null)
        {
          // The context object is created on first access and kept until this instance is
          // discarded. A refresh does not reset it.
          this.contextObject = new ProjectSharedStringContextObject(this);
        }

        return this.contextObject;
      }
    }

    /// <summary>
    /// Gets the texts of various languages in a project.
    /// </summary>
    /// <value>The texts of various languages in a project.</value>
    public ITexts Texts
    {
      get { return this.ProjectSharedStringValues as ITexts; }
    }

    /// <summary>
    /// Gets the history.
    /// </summary>
    /// <value>The history.</value>
    public IHistoryCollection History
    {
      get
      {
        if (this.history == null)
        {
          this.history = new SharedStringHistoryCollection(this);
        }

        return this.history;
      }
    }

    /// <summary>
    /// Reverts the object identity from the database.
    /// </summary>
    /// <returns><c>true</c> if the operation succeeds; otherwise, <c>false</c>.</returns>
    public bool Refresh()
    {
      // This always returns true, and Refreshed is raised only after the reload has finished.
      this.Refresh(true);
      if (this.Refreshed != null)
      {
        this.Refreshed(this, EventArgs.Empty);
      }
      return true;
    }

    /// <summary>
    /// Updates the object identity to the database.
    /// </summary>
    /// <returns><c>true</c> if the operation succeeds; otherwise, <c>false</c>.</returns>
    public bool Update()
    {
      // Only the session language's text and the string itself are saved here; texts in other
      // cultures are saved only by Overwrite's full update.
      this.UpdateInternal(false);
      if (this.Updated != null)
      {
        this.Updated(this, EventArgs.Empty);
      }
      return true;
    }

    /// <summary>
    /// Deletes the object from the database.
    /// </summary>
    /// <returns><c>true</c> if the operation succeeds; otherwise, <c>false</c>.</returns>
    public bool Delete()
    {
      // The object names of the string, its values and the project language are passed so the
      // delete covers the string's related rows.
      DWCoreObjectUpdater.Delete(
        this,
        ProjectSharedString.ObjectName(),
        ProjectSharedStringValue.ObjectName(),
        ProjectLanguage.ObjectName());

      if (this.Deleted != null)
      {
        this.Deleted(this, EventArgs.Empty);
      }
      return true;
    }

    /// <summary>
    /// Determines whether this instance can checked out with the given <see cref="CheckOutFlag"/>.
    /// </summary>
    /// <param name="flag">The flag.</param>
    /// <returns>
    /// <c>true</c> if this instance can checked out; otherwise, <c>false</c>.
    /// </returns>
    public bool CanCheckOut(CheckOutFlag flag)
    {
      // Checking out with child objects is always refused, whatever the current check-out state.
      if (flag == CheckOutFlag.Children || flag == CheckOutFlag.SelfAndChildren)
      {
        return false;
      }
      return (!this.IsCheckedOutByOtherPerson);
    }


    /// <summary>
    /// Checks-out the object from the database.
    /// </summary>
    /// <returns><c>true</c> if the operation succeeds; otherwise, <c>false</c>.</returns>
    public bool CheckOut()
    {
      // This checks out the string and, if one exists, only its text in the session language.
      // Texts in other languages stay as they are until CheckIn or UndoCheckOut, which work
      // recursively.
      ProjectSharedStringValueEx currentText = this.CurrentText;
      if (currentText != null)
      {
        DWCoreObjectUpdater.CheckOut(currentText);
      }

      DWCoreObjectUpdater.CheckOut(this);
      
      return true;
    }

    /// <summary>
    /// Checks-in the object identity to the database.
    /// </summary>
    /// <returns><c>true</c> if the operation succeeds; otherwise, <c>false</c>.</returns>
    public bool CheckIn()
    {
      return this.CheckIn(null);
    }

    /// <summary>
    /// Checks-in the object identity to the database.
    /// </summary>
    /// <param name="comment">Comment in the check-in history of the object.</param>
    /// <returns><c>true</c> if the operation succeeds; otherwise, <c>false</c>.</returns>
    public bool CheckIn(string comment)
    {
      // The check-in is recursive, so texts in every culture are checked in, not only the one
      // CheckOut took.
      DWCoreObjectUpdater.CheckInRecursive(this); // texts of other cultures should be checked in too
      return true;
    }

    /// <summary>
    /// Un-does the object checkout from the database.
    /// </summary>
    /// <returns><c>true</c> if the operation succeeds; otherwise, <c>false</c>.</returns>
    public bool UndoCheckOut()
    {
      DWCoreObjectUpdater.UndoCheckOutRecursive(this);
      return true;
    }

    /// <summary>
    /// Creates a copy of the object. It will be new and unsaved.
    /// </summary>
    /// <param name="builder">The XML builder which is used to serialize the object.</param>
    public void Copy(XmlBuilder builder)
    {
      // The element order written here (ID, ContextObjectID, Type, Name, Description,
      // DefaultLanguage, Texts) is what Overwrite and DeserializeTexts read back; Name is written
      // as an attribute.
      builder.BeginElement("ProjectString");
      builder.AddElement("ID", this.ID);
      builder.AddElement("ContextObjectID", this.ContextObject.ID);
      builder.AddElement("Type", this.Type);
      builder.AddAttribute("Name", this.Name);
      builder.AddElement("Description", this.Description);
      builder.AddElement("DefaultLanguage", this.DefaultLanguage.Culture);
      builder.BeginElement("Texts");

      foreach (IText value in this.Texts)
      {
        builder.AddElement("Text", "Culture", value.Text, value.Language.Culture);
      }
      // This closes "Texts"; the next line closes "ProjectString".
      builder.EndElement();
      builder.EndElement();
    }

    /// <summary>
    /// Overwrites the object with the data from the serialized object.
    /// </summary>
    /// <param name="loader">The XML loader which is used to deserialize the object.</param>
    public void Overwrite(XmlLoader loader)
    {
      // Any node other than "ProjectString" is ignored silently, and nothing is changed.
      if (loader.NodeName.CompareTo("ProjectString") != 0)
      {
        return;
      }
      String name;
      loader.ReadAttribute("Name", out name);
      String description;
      loader.ReadElement("Description", out description);
      String defaultLanguage;
      loader.ReadElement("DefaultLanguage", out defaultLanguage);

      // These go through the property setters, so they are length-checked and check out the string
      // and its current-language text.
      Name = name;
      Description = description;

      ICommonSubSystem subSystem = (this.Project as IProject).SubSystems[SubSystemType.Common] as ICommonSubSystem;

      foreach (KeyValuePair<string, string> kvp in DeserializeTexts(loader))
      {
        ILanguage li = subSystem.Languages[kvp.Key];

        if (li != null)
        {
          ProjectSharedStringValueEx projectString = this.Texts[li] as ProjectSharedStringValueEx;
          if (projectString != null)
          {
            // Texts handled earlier in this loop have already been updated when this throws, and
            // the final UpdateInternal and cache reset are skipped.
            if (projectString.IsCheckedOutByOtherPerson)
            {
              throw new InvalidOperationException(String.Format("Multilingual string \"{0}\" (ID = {1}) cannot be changed because it is checked-out by user {2}.", projectString.Text, projectString.ID.ToString(), projectString.NameOfPersonCheckedoutObject));                
            }
              
            projectString.Text = kvp.Value;
            projectString.Update();
          }
          else
          {
            this.Texts.Add(li, kvp.Value);
          }
        }
        else
        {
          // A culture with no matching project language is dropped, except the serialized default
          // language. Its text goes into this string's own default-language text, and only when
          // that text is empty.
          if (kvp.Key == defaultLanguage)
          {
            ProjectSharedStringValueEx defaultLangProjectString = this.Texts[this.DefaultLanguage] as ProjectSharedStringValueEx;
            if (defaultLangProjectString != null && String.IsNullOrEmpty(defaultLangProjectString.Text))
            {
              defaultLangProjectString.Text = kvp.Value;
            }
          }
        }
      }      

      // A full update saves every text, including those added above, and then the string. The
      // cached text is cleared afterwards because texts were changed directly rather than through
      // LocalizedText.
      UpdateInternal(true);
      InvalidateCache();
    }

    /// <summary>
    /// Provides the standard set of services of the object used by viewers.
    /// </summary>
    /// <typeparam name="T">The type of the service. The possible types are specified in <see cref="Service"/>.</typeparam>
    /// <returns>The object supporting the service interface; or <c>null</c> if the service is not supported.</returns>
    /// <seealso cref="Service"/>
    public T Service<T>() where T : class
    {
      return DWCoreObjectUpdater.StandardServices<T>(this, typeof (ProjectSharedString));
    }

    /// <summary>
    /// Occurs when the object has successfully been refreshed.
    /// </summary>
    public event EventHandler<EventArgs> Refreshed;

    /// <summary>
    /// Occurs when the object has successfully been updated.
    /// </summary>
    public event EventHandler<EventArgs> Updated;

    /// <summary>
    /// Occurs when the object has successfully been deleted.
    /// </summary>
    public event EventHandler<EventArgs> Deleted;
      
    #endregion

    /// <summary>
    /// Serves as a hash function for a particular type. <see cref="M:System.Object.GetHashCode"/> is suitable for use in hashing algorithms and data structures like a hash table.
    /// </summary>
    /// <returns>
    /// A hash code for the current <see cref="T:System.Object"/>.
    /// </returns>
    public override int GetHashCode()
    {
      // Hashing by ID keeps the hash consistent with Equals as long as that compares by identity;
      // two instances with the same ID hash alike.
      return this.ID.GetHashCode();
    }

    /// <summary>
    /// Determines whether the specified <see cref="T:System.Object"/>, is equal to this instance.
    /// </summary>
    /// <param name="obj">The <see cref="T:System.Object"/> or <see cref="T:System.String"/> to compare with this instance.</param>
    /// <returns>
    /// 	<c>true</c> if there is a match; otherwise, <c>false</c>.
    /// </returns>
    public override bool Equals(object obj)
    {
      return DWCoreObjectUpdater.Equals(this, obj);
    }

    /// <summary>
    /// Returns a <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </summary>
    /// <returns>
    /// A <see cref="T:System.String"/> that represents the current <see cref="T:System.Object"/>.
    /// </returns>
    public override String ToString()
    {
      return Name;
    }

    /// <summary>
    /// Called when all the objects were refreshed.
    /// Remove the object from the cache, because the underlaying object can change in the repository.
    /// </summary>
    protected override void OnRefreshComplete()
    {
      // A refresh may bring in different data from the repository. So the value cache, cached text
      // and history are all dropped, and history is rebuilt lazily on next access.
      base.OnRefreshComplete();
      this.ClearValueCache();
      this.cachedText = null;
      this.history = null;
    }

    /// <summary>
    /// Invalidates any cached values that the object contains. 
    /// </summary>
    public void InvalidateCache()
    {
      this.cachedText = null;
    }

    /// <summary>
    /// Deserializes the texts from serialized object.
    /// </summary>
    /// <param name="loader">The XML loader which is used to deserialize the object.</param>
    /// <returns>The texts keyed by their culture.</returns>
    public static Dictionary<string, string> DeserializeTexts(XmlLoader loader)
    {
      Dictionary<string, string> texts = new Dictionary<string, string>();
      // With no "Texts" element the result is empty, and Overwrite then changes only Name and
      // Description.
      if (loader.SelectElement("Texts"))
      {
        loader.ForEachChildElement(() =>
                                {
                                  string text;
                                  loader.ReadElement(out text);

                                  string culture;
                                  loader.ReadAttribute("Culture", out culture);

                                  // Dictionary.Add throws if two Text elements share a culture, so
                                  // a duplicate culture aborts the whole Overwrite before any text
                                  // is written.
                                  texts.Add(culture, text);
                                });
        loader.UnselectElement();
      }

      return texts;
    }

    /// <summary>
    /// Updates the entire object or the object that belongs to the current session's language
    /// to the database.
    /// </summary>
    /// <param name="full">if set to <c>true</c> the whole object is updated.</param>
    private void UpdateInternal(bool full)
    {
      // A full update saves every text without checking it out. A partial update saves only the
      // session language's text and checks it out first. In both cases the string itself is saved
      // last.
      if (full)
      {
        foreach (ProjectSharedStringValueEx value in this.Texts)
        {
          DWCoreObjectUpdater.Update(value);
        }
      }
      else
      {
        ProjectSharedStringValueEx currentText = this.CurrentText;
        if (currentText != null)
        {
          currentText.AssureCheckedOut();
          DWCoreObjectUpdater.Update(currentText);
        }
      }

      DWCoreObjectUpdater.Update(this);
    }

    /// <summary>
    /// Gets the text in the current session's language.
    /// </summary>
    /// <value>The text in the current session's language.</value>
    private ProjectSharedStringValueEx CurrentText
    {
      get
      {
        ICommonSubSystem subSystem =
          (this.Project as IProject).SubSystems[SubSystemType.Common] as ICommonSubSystem;
        return this.Texts[subSystem.Language] as ProjectSharedStringValueEx;
      }
    }

    #region IRepositoryObject Members

    /// <summary>
    /// This is an explicit implementation, so through IRepositoryObject the ID is read-only and
    /// comes straight from the base class.
    /// </summary>
    Guid IRepositoryObject.ID
    {
      get { return base.ID; }
    }

    #endregion
  }
}
