using AlnoLix.Tree;

namespace AlnoLix.Tree {
  /// <summary>
  ///   This Class simply creates new Objects (like a factory).
  ///   Do <B>NOT</B> write any routines into this class!
  ///   <BR>
  ///   You can create a new derived class version of the
  ///   original class to inject new functionality for either
  ///   your project or your customer.
  ///   <BR>
  ///   All subfactories use the only once instance of this
  ///   class to generate new Objects.
  ///   <BR>
  ///   You can exchange the complete master factory including
  ///   all derived subfactories during runtime by calling the
  ///   SetFactory-function several times. But this is only one
  ///   time necessary to initialize your class and you should
  ///   call this function before you use any other class.
  ///   <BR>
  ///   This is the Best practice to enable these possibilities:
  ///   1. Inject new Functions, change Functionality
  ///   2. Measure or Trace every Call to the Database
  ///   3. Rewrite any Function for optimization
  ///   4. Change Error Handling
  ///   5. Redirect Database-Calls to remote Webservices
  /// </summary>
  public class ClassFactorySharedString
  {

    /// <summary>
    /// The constructor is protected internal, so instances come only from this assembly or from
    /// subclasses that replace the factory.
    /// </summary>
    protected internal ClassFactorySharedString()
    {
    }

  /// <summary>
    /// Creates a new List of supported Languages for Translated SharedStrings.
    /// </summary>
    /// <param name="ReadOnly">false, if the Object should automatically allow Modifications</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectLanguage CreateProjectLanguage(DataCollectionBase<ProjectLanguage> Parent, bool ReadOnly)
    {
      // This is virtual, so a derived factory can return subclasses; every creation should go
      // through the factory for that reason.
      return new ProjectLanguage(Parent, ReadOnly);
    }

    /// <summary>
    /// Creates a new List of supported Languages for Translated SharedStrings.
    /// </summary>
    /// <param name="Parent">Parent Object</param>
    /// <param name="ReadOnly">false, if the Object should automatically allow Modifications</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectLanguages CreateProjectLanguages(DataObjectBase Parent, bool ReadOnly)
    {
      return new ProjectLanguages(Parent, ReadOnly);
    }

    /// <summary>
    /// Creates a new History-Object
    /// </summary>
    /// <param name="Parent">Parent Object</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectLanguageHistory CreateProjectLanguageHistory(DataObjectBase Parent)
    {
      return new ProjectLanguageHistory(Parent);
    }

    /// <summary>
    /// Creates a new Collection for History-Objects
    /// </summary>
    /// <returns>new Object</returns>
    protected internal virtual ProjectLanguageHistories CreateProjectLanguageHistories()
    {
      // History collections are created without a parent or root; the caller has to attach them.
      return new ProjectLanguageHistories();
    }


    /// <summary>
    /// Creates a new List of shared string definitions.  Stores all types and values of shared string references used by a  project (those shared strings referenced in the Server Scripting language).
    /// <br />Sharable strings must be unique by type and value. You can assign each unique string to one or more tasks, graphs, or Dorveren EPM Office Tabular Layout Sheets.
    /// </summary>
    /// <param name="ReadOnly">false, if the Object should automatically allow Modifications</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedString CreateProjectSharedString(DataCollectionBase<ProjectSharedString> Parent, System.Guid idIDProjectSharedStringType, bool ReadOnly)
    {
      // idIDProjectSharedStringType is accepted but not passed to the constructor; overrides
      // receive it and may use it.
      return new ProjectSharedString(Parent, ReadOnly);
    }

    /// <summary>
    /// Creates a new List of shared string definitions.  Stores all types and values of shared string references used by a  project (those shared strings referenced in the Server Scripting language).
    /// <br />Sharable strings must be unique by type and value. You can assign each unique string to one or more tasks, graphs, or Dorveren EPM Office Tabular Layout Sheets.
    /// </summary>
    /// <param name="Parent">Parent Object</param>
    /// <param name="ReadOnly">false, if the Object should automatically allow Modifications</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStrings CreateProjectSharedStrings(DataObjectBase Parent, bool ReadOnly)
    {
      return new ProjectSharedStrings(Parent, ReadOnly);
    }

    /// <summary>
    /// Creates a new History-Object
    /// </summary>
    /// <param name="Parent">Parent Object</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStringHistory CreateProjectSharedStringHistory(DataObjectBase Parent)
    {
      return new ProjectSharedStringHistory(Parent);
    }

    /// <summary>
    /// Creates a new Collection for History-Objects
    /// </summary>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStringHistories CreateProjectSharedStringHistories()
    {
      return new ProjectSharedStringHistories();
    }


    /// <summary>
    /// Creates a new List of shared string types.        No one cannot created or removed meta string
    /// </summary>
    /// <param name="ReadOnly">false, if the Object should automatically allow Modifications</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStringType CreateProjectSharedStringType(DataCollectionBase<ProjectSharedStringType> Parent, bool ReadOnly)
    {
      // This only builds the object; it does not check whether the type can be created.
      return new ProjectSharedStringType(Parent, ReadOnly);
    }

    /// <summary>
    /// Creates a new List of shared string types.        No one cannot created or removed meta string
    /// </summary>
    /// <param name="Parent">Parent Object</param>
    /// <param name="ReadOnly">false, if the Object should automatically allow Modifications</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStringTypes CreateProjectSharedStringTypes(DataObjectBase Parent, bool ReadOnly)
    {
      return new ProjectSharedStringTypes(Parent, ReadOnly);
    }



    /// <summary>
    /// Creates a new Language-Specific SharedString for not unique Stings
    /// </summary>
    /// <param name="ReadOnly">false, if the Object should automatically allow Modifications</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStringValue CreateProjectSharedStringValue(DataCollectionBase<ProjectSharedStringValue> Parent, bool ReadOnly)
    {
      return new ProjectSharedStringValue(Parent, ReadOnly);
    }

    /// <summary>
    /// Creates a new Language-Specific SharedString for not unique Stings
    /// </summary>
    /// <param name="Parent">Parent Object</param>
    /// <param name="ReadOnly">false, if the Object should automatically allow Modifications</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStringValues CreateProjectSharedStringValues(DataObjectBase Parent, bool ReadOnly)
    {
      return new ProjectSharedStringValues(Parent, ReadOnly);
    }

    /// <summary>
    /// Creates a new History-Object
    /// </summary>
    /// <param name="Parent">Parent Object</param>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStringValueHistory CreateProjectSharedStringValueHistory(DataObjectBase Parent)
    {
      return new ProjectSharedStringValueHistory(Parent);
    }

    /// <summary>
    /// Creates a new Collection for History-Objects
    /// </summary>
    /// <returns>new Object</returns>
    protected internal virtual ProjectSharedStringValueHistories CreateProjectSharedStringValueHistories()
    {
      return new ProjectSharedStringValueHistories();
    }


  }
}
