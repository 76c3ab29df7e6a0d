/*
 * Writes and reads the objects a package depends on (languages, strings, variables, lists, string
 * hierarchies and database types), each in its own named XML section. ExportDependencies walks the
 * IDs and unique names already collected in the Updater and writes every object it still finds
 * under the matching section. ImportDependencies reads those sections back in a fixed order,
 * creates or reuses project objects, and records each old-to-new identity in the Updater. For
 * variables, lists, hierarchies and database types, a name clash with a different ID is settled
 * through ImportCallback, and the default is New when no callback is set. Lists are updated last,
 * once every other section is in, so their references can be remapped.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using EltaNor.Common;
using EltaNor.CommonObjectModel;

using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectModel
{
  /// <summary>
  /// Derived managers inherit both the export and the import of these sections; the section names
  /// below are the keys that Loader.SelectElement looks for on import, so each must stay identical
  /// on both sides.
  /// </summary>
  internal abstract class PackageManager : ExportImportManager
  {
    protected const string NameDependenciesVariables  = "ProjectVariables";
    protected const string NameDependenciesLists      = "Lists";
    protected const string NameDependenciesLanguages  = "Languages";
    
    protected const string NameDependenciesStrings    = "ProjectStrings";
    protected const string NameDependenciesHierarchies    = "StringHierarchies";
    
    protected const string NameDependenciesDatabaseTypes = "DatabaseTypes";
    
    #region PackageManager
    
    protected PackageManager(IProject project) : base(project)
    {
    }

    protected PackageManager(IProject project, string xml, IImportCallback callback, ReportingImportOptions options) : base(project, xml, callback, options)
    {
    }

    /// <summary>
    /// Yields null when the base options are of another type; the import methods below read Options
    /// members without a check, so importing expects a ReportingImportOptions to have been passed
    /// in.
    /// </summary>
    public ReportingImportOptions Options
    {
      get
      {
        return base.Options as ReportingImportOptions;
      }
    }
    
    /// <summary>
    /// Every section is written even when empty; IDs or names whose object no longer exists in the
    /// project are skipped without error.
    /// </summary>
    protected override bool ExportDependencies()
    {
      ICommonSubSystem        css = Project.SubSystems[SubSystemType.Common] as ICommonSubSystem;
      IOlapSubSystem          oss = Project.SubSystems[SubSystemType.Olap] as IOlapSubSystem;
     
      Builder.BeginElement(NameDependenciesLanguages);
      
      ILanguage language;
      // Languages are found by unique name, and strings, variables and lists by context ID,
      // matching what the Updater collected for each type.
      foreach (StringID item in Updater.CollectedUniqueNames.Where((StringID id) => { return id.Type == StringIDType.Language; }))
      {
        language = css.Languages[item.Name];
        if(language != null)
          ExportLanguage(language);
      }
      
      Builder.EndElement();

      Builder.BeginElement(NameDependenciesStrings);
      
      IString stringObject;
      foreach (ContextObjectID item in Updater.CollectedIDs.Where((ContextObjectID id) => { return id.Type == ContextObjectType.String; }))
      { 
        // Strings and hierarchies serialize themselves through Copy, so their element layout is
        // defined by those objects and read back by the matching Paste or Overwrite.
        stringObject = css.Strings[item.ID];
        if (stringObject != null)
          stringObject.Copy(Builder);
      }
      
      Builder.EndElement();

      Builder.BeginElement(NameDependenciesVariables);
      
      IVariable variable;
      foreach (ContextObjectID item in Updater.CollectedIDs.Where((ContextObjectID id) => { return id.Type == ContextObjectType.Variable; }))
      {
        variable = css.Variables[item.ID];
        if (variable != null)
          ExportVariable(variable);
      }
      
      Builder.EndElement();
      
      Builder.BeginElement(NameDependenciesLists);

      IList list;
      foreach (ContextObjectID item in Updater.CollectedIDs.Where((ContextObjectID id) => { return id.Type == ContextObjectType.List; }))
      {
        list = oss.Lists[item.ID];
        if (list != null)
          ExportList(list);
      }
      
      Builder.EndElement();
      
      Builder.BeginElement(NameDependenciesHierarchies);

      IStringHierarchy hierarchy;
      foreach (StringID item in Updater.CollectedUniqueNames.Where((StringID id) => { return id.Type == StringIDType.StringHierarchy; }))
      {
        hierarchy = oss.StringHierarchies[item.Name];
        if (hierarchy != null)
          hierarchy.Copy(Builder);
       }
      
      Builder.EndElement();

      Builder.BeginElement(NameDependenciesDatabaseTypes);
    
      // ToList takes a snapshot, so entries that CollectDependencies adds to the Updater during
      // the loop are not enumerated here; only OLAP-flagged lists are asked, so that the database
      // aliases they use appear in CollectedUniqueNames for the next loop.
      foreach (ContextObjectID item in Updater.CollectedIDs.Where((ContextObjectID id) => { return id.Type == ContextObjectType.List; }).ToList())
      {
        IList objectList = oss.Lists[item.ID];
        if (objectList != null && objectList.Type.HasFlag(ListType.Olap)) {
          objectList.CollectDependencies(Updater, false);
        }
      }
      
      IDatabaseProviderType providerType;
      foreach (StringID item in Updater.CollectedUniqueNames.Where((StringID id) => { return id.Type == StringIDType.DatabaseAlias; }))
      {
        providerType = oss.ProviderTypes[item.Name];
        if (providerType != null)
          ExportDatabaseType(providerType);
       }
      Builder.EndElement();
      
      return true;
    }

    /// <summary>
    /// Each section is optional and read only if present, in the order languages, strings,
    /// variables, lists, hierarchies, database types; a false result from a list update stops the
    /// import.
    /// </summary>
    protected override bool ImportDependencies()
    {
      ICommonSubSystem css = Project.SubSystems[SubSystemType.Common] as ICommonSubSystem;
      IOlapSubSystem oss = Project.SubSystems[SubSystemType.Olap] as IOlapSubSystem;
            
      // Read Languages
      if (Loader.SelectElement(NameDependenciesLanguages))
      {
        // ForEachChildElement runs the lambda once per child element of the selected section;
        // ImportLanguage always returns true.
        Loader.ForEachChildElement(() => { return ImportLanguage(css); });
        Loader.UnselectElement();
      }
      
      // Read Strings
      if (Loader.SelectElement(NameDependenciesStrings))
      {
        // Strings are pasted as one block, and the Updater is passed in so that their ID mappings
        // are recorded for later remapping.
        css.Strings.Paste(Loader, Updater);
        Loader.UnselectElement();
      }
      
      // Read Project Variables
      if (Loader.SelectElement(NameDependenciesVariables))
      {
        Loader.ForEachChildElement(() => { return ImportVariable(css); });
        Loader.UnselectElement();
      }
      
      // Read Lists
      if (Loader.SelectElement(NameDependenciesLists))
      {
        Loader.ForEachChildElement(() => { return ImportList(oss); });
        Loader.UnselectElement();
      }

      if (Loader.SelectElement(NameDependenciesHierarchies))
      {
        Loader.ForEachChildElement(() => { return ImportStringHierarchy(oss); });
        Loader.UnselectElement();
      }
      
      
      // Read databases
      if (Loader.SelectElement(NameDependenciesDatabaseTypes))
      {
        Loader.ForEachChildElement(() => { return ImportDatabaseType(oss); });
        Loader.UnselectElement();
      }
      
      // Lists have to be processed in separated cycle after all depencies are read
      IList list;
      // Only lists recorded as updated during this import are revisited, which means lists
      // imported or replaced by ImportList above; each is looked up by its new ID from UpdatedIDs.
      foreach (ContextObjectID item in Updater.UpdatedIDs.Where((ContextObjectID id) => { return id.Type == ContextObjectType.List; }))
      {
        list = oss.Lists[item.ID];
        // Remaps the list's references to variables, strings, hierarchies and database types
        // through the Updater, which now holds all the mappings made by the sections above.
        list.UpdateDependencies(Updater);
        if (!list.Update())
          return false;
      }
      
      return true;
    }

    //
    // Languages
    //
    
    private void ExportLanguage(ILanguage language)
    {
      // Name is the unique name and Culture is written separately; ImportLanguage matches on
      // Culture.
      Builder.BeginElement("ProjectLanguage");
      
      // Common Language attributes
      Builder.AddAttribute<Guid>("ID", language.ID);
      Builder.AddAttribute<string>("Name", language.UniqueName);
      
      // Language information
      Builder.AddElement<string>("Culture", language.Culture);
      Builder.AddElement<string>("Description", language.Description);
      Builder.AddElement<string>("VariableValue", language.Value);
      
      Builder.EndElement();
    }

    private bool ImportLanguage(ICommonSubSystem css)
    {
      Guid ID;
      string name, description, culture, value;
      
      ILanguage language;
      
      Loader.ReadAttribute<Guid>("ID", out ID);
      Loader.ReadAttribute<string>("Name", out name);
      Loader.ReadElement<string>("Culture", out culture);
      Loader.ReadElement<string>("Description", out description);
      Loader.ReadElement<string>("VariableValue", out value);

      // Languages are matched by culture, not by ID or name; an existing language is reused as is,
      // and only a newly added one takes the exported value.
      language = css.Languages[culture];
      
      if (language == null)
      {
        language = css.Languages.Add(culture); 
        language.Value = value;
        language.Update();
      }

      // The mapping key is built from the culture, so references to the language are remapped by
      // culture.
      Updater.Add(new StringID(StringIDType.Language, culture), language.StringID);

      return true;
    }
    
    //
    // Variables
    //

    private void ExportVariable(IVariable variable)
    {
      // For a system variable that is not a system user variable, only ID, SystemVariable and Name
      // are written, with no content elements.
      Builder.BeginElement("ProjectVariable");

      // Common Variable attributes
      Builder.AddAttribute("ID", variable.ID);
      Builder.AddAttribute("SystemVariable", variable.IsSystemVariable);
      Builder.AddAttribute("Name", variable.UniqueName);

      // Variable information
      if (!variable.IsSystemVariable || variable.IsSystemUserVariable) {
        Builder.AddElement("Description", variable.Description);
        Builder.AddElement("Value", variable.Value);
        Builder.AddElement("DefaultValue", variable.DefaultValue);
        Builder.AddElement("Persistent", variable.IsPersistent);
      }
      
      Builder.EndElement();
    }
    
    private bool ImportVariable(ICommonSubSystem css)
    {
      Guid ID;
      string name, description, value;
      string defaultValue;
      bool IsSystemVariable, persistent;
      IVariable variable;

      Loader.ReadAttribute<Guid>("ID", out ID);
      Loader.ReadAttribute<bool>("SystemVariable", out IsSystemVariable);
      Loader.ReadAttribute<string>("Name", out name);
      Loader.ReadElement<string>("Description", out description);
      Loader.ReadElement<string>("Value", out value);
      Loader.ReadElement<string>("DefaultValue", out defaultValue);
      Loader.ReadElement<bool>("Persistent", out persistent);

      // Variables are matched by name; the exported ID is used only to tell a true clash from the
      // same variable.
      variable = css.Variables[name];
      
      // A clash needs a non-system variable with the same name, a different ID, and no earlier
      // mapping for this ID in this import. Example: a package variable "Rate" with ID A meets a
      // project variable "Rate" with ID B, so the callback is asked.
      if (!IsSystemVariable && variable != null && variable.ID != ID && !Updater.Contains(new ContextObjectID(ContextObjectType.Variable, ID)))
      {
        // For globally ignored variables, a Replace keeps the existing values and updates only
        // description, default value and persistence.
        bool ignoreValue = Options.IsGlobalVariableIgnored(name);

        // The lambda lets the callback test whether a proposed new name is still free among
        // project variables.
        ImportedObjectInformation objectInfo = new ImportedObjectInformation(
          variable.ContextObject.Type, 
          name, 
          true, 
          false, 
          (string newName) => {
            return css.Variables[newName] == null;
        });

        // With no callback the variable is always created anew, under objectInfo.NewObjectName.
        ImportAction importAction = ImportAction.New;

        if (ImportCallback != null)
           importAction = ImportCallback.ImportingObject(objectInfo);
        if (importAction == ImportAction.Replace)
        {
          variable.Description = description;
          if (!ignoreValue) { 
            variable.ClearAllValues();
            variable.Value = value;
          }
          variable.DefaultValue = defaultValue;
          variable.IsPersistent = persistent;
        } else if (importAction == ImportAction.New)
        {
          name = objectInfo.NewObjectName;
          // Clearing the reference sends the flow into the creation block below, under the new
          // name.
          variable = null;
        } else { 
          // Otherwise the existing variable is kept
        }
      }

      // Also reached when no variable had the name. An existing variable with the same ID, or a
      // system variable, is reused without taking the package values.
      if (variable == null)
      { 
        variable = css.Variables.Add(name, description, value);
        variable.DefaultValue = defaultValue;
        variable.IsPersistent = persistent;
      }

      if (Options.ContentPackage != null)
        variable.Service<IContentPackageObjectService>().AddToPackage(Options.ContentPackage);

      variable.Update();     
      
      // Maps the package ID to the ID actually used, so a repeated entry for the same ID skips the
      // clash prompt above.
      Updater.Add(new ContextObjectID(ContextObjectType.Variable, ID), variable.ContextObject.ID);
      
      return true;
    }
    
    //
    // Lists
    //

    private void ExportList(IList list)
    {
      // The definition is embedded as an XML fragment of its document element; ImportList reads it
      // back as a string.
      Builder.BeginElement("ProjectList");

      // Common List attributes
      Builder.AddAttribute<Guid>("ID", list.ID);
      Builder.AddAttribute<ListType>("Type", list.Type);
      Builder.AddAttribute<string>("Name", list.UniqueName);

      // List information
      Builder.AddElement("Description", list.Description);
      Builder.AddXmlFragment("Definition", list.Definition.DocumentElement);
      
      Builder.EndElement();
    }
    
    private bool ImportList(IOlapSubSystem oss)
    {
      Guid ID;
      string name, description;
      ListType type = ListType.Global;
      IList list;
      string definition;
            
      Loader.ReadAttribute<Guid>("ID", out ID);
      Loader.ReadAttribute<ListType>("Type", out type);
      Loader.ReadAttribute<string>("Name", out name);
      Loader.ReadElement<string>("Description", out description);
      Loader.GetXmlFragment("Definition", out definition);

      list = oss.Lists[name];
      // Same clash rule as variables: the same name with a different ID, not yet mapped in this
      // import.
      if (list != null && list.ID != ID && !Updater.Contains(new EltaNor.Common.ContextObjectID(ContextObjectType.List, ID)))
      {
        ImportedObjectInformation objectInfo = new ImportedObjectInformation(
          list.ContextObject.Type, 
          name, 
          true, 
          false, 
          (string newName) => {
            return oss.Lists[newName] == null;
        });

        ImportAction importAction = ImportAction.New;

        if (ImportCallback != null)
          importAction = ImportCallback.ImportingObject(objectInfo);

        if (importAction == ImportAction.Replace)
        {
          list.Description = description;
          // Replace keeps the list's identity and swaps in the deserialized definition as its
          // model.
          list.Model = QuaneRa.Executor.ListObjectModel.ListModel.Deserialize(definition);
        } else if (importAction == ImportAction.New)
        {
          name = objectInfo.NewObjectName;
          list = null;
        } else {
          // Otherwise the existing list is kept
        }
      }

      if (list == null) {
        // Every list created here is added as a global list, whatever Type attribute was read.
        list = oss.Lists.AddGlobalList(name, definition);
      }
      
      if (Options.ContentPackage != null)
        list.Service<IContentPackageObjectService>().AddToPackage(Options.ContentPackage);

      list.Update();     
      
      // This mapping also puts the list into UpdatedIDs-based processing in ImportDependencies,
      // where its dependencies are remapped.
      Updater.Add(new ContextObjectID(ContextObjectType.List, ID), list.ContextObject.ID);

      return true;
    }

    private bool ImportStringHierarchy(IOlapSubSystem oss)
    {
      Guid ID;
      string name;
      bool olapMetaData;
      IStringHierarchy hierarchy;
      
      // Hierarchy fields are read as elements, not attributes, matching the layout written by
      // IStringHierarchy.Copy on export.
      Loader.ReadElement<Guid>("ID", out ID);
      Loader.ReadElement<string>("UniqueName", out name);
      Loader.ReadElement<bool>("OlapMetaData", out olapMetaData);

      // We do not import OlapMetaData hierarchies. Hierarchy has to be defined manually
      // And we do not add this information to the dependencies
      if (olapMetaData)
        return true;

      hierarchy = oss.StringHierarchies[name];
      if (hierarchy != null) {
        // The "already mapped" test here uses the hierarchy name rather than its ID, since
        // hierarchies are keyed by StringID.
        if (hierarchy.ID != ID && !Updater.Contains(new EltaNor.Common.StringID(StringIDType.StringHierarchy, name)))
        {
          ImportedObjectInformation objectInfo = new ImportedObjectInformation(
            ContextObjectType.Hierarchy, 
            name, 
            true, 
            false, 
            (string newName) => {
              return oss.StringHierarchies[newName] == null;
          });

          ImportAction importAction = ImportAction.New;

          if (ImportCallback != null)
            importAction = ImportCallback.ImportingObject(objectInfo);

          if (importAction == ImportAction.Replace)
          {
            // Replace overwrites the existing hierarchy in place from the current element, while
            // New adds an empty hierarchy under the free name and overwrites it with the flag set
            // to true.
            hierarchy.Overwrite(Loader, false);
          } else if (importAction == ImportAction.New)
          {
            hierarchy = oss.StringHierarchies.Add(objectInfo.NewObjectName, string.Empty);
            hierarchy.Overwrite(Loader, true);
          } else if (importAction == ImportAction.Cancel) {
            // We do not have to do anything. Hierarchy will be defined in main import loop
          }
        }
      }         
      else
      { 
        // We ancounterd a new unique hierarchy that was not defined
        IList<IStringHierarchy> list = oss.StringHierarchies.Paste(Loader, true);
        
        if (list == null || list.Count != 1) {
          // Parsing string hierarchy actually failed
          return false;
        }
        
        hierarchy = list[0];
      }
      
      // Update is called only when a content package is set; otherwise the hierarchy is left as
      // Overwrite or Paste produced it.
      if(Options.ContentPackage != null) {
        hierarchy.Service<IContentPackageObjectService>().AddToPackage(Options.ContentPackage);
        hierarchy.Update();
      }

      // Keyed on the original name even when a renamed copy was created, so references to the old
      // name resolve to the new hierarchy.
      Updater.Add(new StringID(StringIDType.StringHierarchy, name), hierarchy.StringID);
      
      return true;
    }


    //
    // Databases
    //

    private void ExportDatabaseType(IDatabaseProviderType type)
    {
      // The provider is written only by its ID; caption and description follow as elements.
      Builder.BeginElement("DatabaseType");

      // Common database type attributes
      Builder.AddAttribute<Guid>("ID", type.ID);
      Builder.AddAttribute<string>("Name", type.UniqueName);

      // Database type information
      Builder.AddElement<Guid>("Provider", type.Provider.ID);
      Builder.AddElement<string>("Caption", type.Caption);
      Builder.AddElement<string>("Description", type.Description);

      Builder.EndElement();
    }

    private bool ImportDatabaseType(IOlapSubSystem oss)
    {
      Guid ID, providerID;
      string name, description;
      string caption;
      IDatabaseProviderType type;

      string typeName;

      Loader.ReadAttribute<Guid>("ID", out ID);
      // typeName keeps the exported name as the mapping key, while name may later be replaced by
      // the callback's new name.
      Loader.ReadAttribute<string>("Name", out typeName);
      Loader.ReadElement<Guid>("Provider", out providerID);
      Loader.ReadElement<string>("Caption", out caption);
      Loader.ReadElement<string>("Description", out description);

      name = typeName;
      type = oss.ProviderTypes[name];
      if (type != null && type.ID != ID && !Updater.Contains(new EltaNor.Common.StringID(StringIDType.DatabaseAlias, name)))
      {
        
        ImportedObjectInformation objectInfo = new ImportedObjectInformation(
          ContextObjectType.DatabaseAlias, 
          name, 
          true, 
          false, 
          (string newName) => {
            return oss.ProviderTypes[newName] == null;
        });

        ImportAction importAction = ImportAction.New;

        if (ImportCallback != null)
          importAction = ImportCallback.ImportingObject(objectInfo);

        if (importAction == ImportAction.Replace)
        {
          // Replace updates only caption and description; the existing type keeps its provider.
          type.Caption = caption;
          type.Description = description;
        } else if (importAction == ImportAction.New)
        {
          name = objectInfo.NewObjectName;
          type = null;
        } else { 
          // Otherwise the existing database type is kept
        }
      }


      if (type == null)
      { 
        // New types are always created under the provider found for DatabaseAliasType.AS.
        type = oss.ProviderTypes.Add(oss.Providers[DatabaseAliasType.AS], name, caption, description); 
      }      

      // Update runs for every outcome, including a kept or unchanged existing type.
      type.Update();
      Updater.Add(new StringID(StringIDType.DatabaseAlias, typeName), type.StringID);

      return true;
    }
    
    #endregion
  }
}
