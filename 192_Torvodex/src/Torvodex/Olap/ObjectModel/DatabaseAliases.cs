using System;
using System.Linq;
using System.Security.AccessControl;
using System.Collections.Generic;

using EltaNor.Common;
using EltaNor.Common.Exceptions;

using AlnoLix.Tree;
using AlnoLix.ObjectModel;

using EltaNor.DatabaseInterfaces;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Provides access to the <see cref="DatabaseAlias">database aliases</see> of an application.
    /// There may be all kind of different database aliases. 
    /// It is the responsibility of the client to provide correct information which kind of aliases are allowed to be 
    /// accessed or added. This can be specified in the constructor mainly.
    /// </summary>
    /// <remarks>This class is the default implementation of the interface <see cref="IDatabaseAliases">IDatabaseAliases</see>.</remarks>
    /// <seealso cref="DatabaseAlias"/>
    internal sealed class DatabaseAliases : ProjectDataSources, IDatabaseAliases
    {
        #region Constructors...

        /// <summary>
        /// Creates a collection object within the given parent for the given aliases type.
        /// </summary>
        /// <param name="_parent">The parent object.</param>                
        public DatabaseAliases(DataObjectBase _parent)
            : base(_parent, false)
        {
            // The "as" cast leaves parent null when _parent is not a Project. Parent, Permission
            // and Export all dereference it, so they would then fail.
            parent = _parent as Project;
        }

        #endregion Constructors...

        #region INamedRepositoryObjects Members

        /// <summary>
        /// Gets the number of elements in the collection.
        /// </summary>
        public new int Count
        {
            // This hides the inherited Count so that callers using this type count only aliases
            // the application supports. That matches the indexers and the enumerator. IsSupported
            // is re-evaluated for every alias on each read.
            get { return this.Values<IDatabaseAlias>().Count(alias => IsSupported(alias.Type, alias.Driver)); }
        }

        /// <summary>
        /// Gets the object with the given index for the collection.
        /// </summary>
        /// <param name="index">The index to find the object for in the collection.</param>
        /// <returns>The object at <paramref name="index">index</paramref> or <c>null</c> if not found.</returns>
        public IDatabaseAlias this[int index]
        {
            // The index counts supported aliases only, so an alias's position shifts when support
            // for another alias changes. ElementAtOrDefault returns null for a negative or too
            // large index instead of throwing.
            get { return this.Values<IDatabaseAlias>().Where(alias => IsSupported(alias.Type, alias.Driver)).ElementAtOrDefault(index); }
        }

        /// <summary>
        /// Gets the object with the given <see cref="IRepositoryObject.ID">ID</see> for the collection.
        /// </summary>
        /// <param name="guid">The <see cref="IRepositoryObject.ID">ID</see> to find the object for.</param>
        /// <returns>The object having the given <see cref="IRepositoryObject.ID">ID</see> or <c>null</c>.</returns>
        public IDatabaseAlias this[Guid guid]
        {
            // An alias whose type or driver is not supported is not found here, even when its ID
            // matches.
            get { return this.Values<IDatabaseAlias>().FirstOrDefault(alias => IsSupported(alias.Type, alias.Driver) && alias.ID == guid); }
        }

        /// <summary>
        /// Gets the object with the given <see cref="INamedObject.UniqueName">name</see> for the collection.
        /// </summary>
        /// <param name="name">The <see cref="INamedObject.UniqueName">name</see> to find the object for.</param>
        /// <returns>The object having the given <see cref="INamedObject.UniqueName">name</see> or <c>null</c>.</returns>        
        public IDatabaseAlias this[String name]
        {
            // The comparison ignores case and uses the current culture, so "Sales" and "SALES"
            // name the same alias. ImportAlias uses this indexer to detect name conflicts.
            // Unsupported aliases are invisible here, so they never count as a conflict.
            get { return this.Values<IDatabaseAlias>().FirstOrDefault(alias => IsSupported(alias.Type, alias.Driver) && string.Compare(alias.UniqueName, name, true) == 0); }
        }

        /// <summary>
        /// Gets the permission object to access the contents of the collection.
        /// </summary>
        /// <remarks>
        /// The permission object is given by a call to the <see cref="IApplicationCallback.CollectionPermissions">Application-Callback</see>.
        /// The user (Application-Instance) is granted the additional permission <see cref="CollectionPermissionAccess.ClearCollection">CollectionPermissionAccess.ClearCollection</see> by default 
        /// only for this collection object.
        /// </remarks> 
        /// <seealso cref="IApplicationCallback.CollectionPermissions"/>
        /// <seealso cref="CollectionPermissionAccess"/>
        public CollectionPermissionAccess Permission
        {
            get { return DWCoreObjectUpdater.GetChildrenPermissions(parent); }
        }

        /// <summary>
        /// Refresh the collection.
        /// </summary>
        /// <returns><c>True</c> if the subsystem could successfully be refreshed otherwise <c>false</c>.</returns>
        public bool Refresh()
        {
            // Refreshing is raised before the inherited refresh and Refreshed after it. The method
            // always returns true.
            if (Refreshing != null)
                Refreshing.Invoke(this, EventArgs.Empty);

            Refresh(true);

            if (Refreshed != null)
                Refreshed.Invoke(this, EventArgs.Empty);

            return true;
        }

        #endregion

        #region IDatabaseAliases Members

        /// <summary>
        /// Adds an empty database alias object to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <returns>The newly added database alias or <c>null</c>.</returns>
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <exception cref="NotImplementedException">If this is called. Use type specific add methods rather.</exception>
        public IDatabaseAlias Add(String name)
        {
            // This always throws, so an alias can only be created through the type-specific Add
            // methods below.
            throw new NotImplementedException();
        }

        /// <summary>
        /// Adds a new AS-Database alias to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <param name="serverName">The name of the server the new database alias uses by default.</param>
        /// <param name="databaseName">The name of the database the new database alias uses by default.</param>
        /// <param name="driver">The provider driver to be used for the new alias.</param>
        /// <returns>The added database alias on return or <c>null</c> if an error occured.</returns>        
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <seealso cref="DatabaseAliasType.AS"/>
        public IASDatabaseAlias AddAS(String name, String serverName, String databaseName, ProviderDriver driver)
        {            
            // The private Add checks support only for the type, with ProviderDriver.Unknown. The
            // driver set afterwards is never checked. If the callback rejects that driver, the new
            // alias is hidden from Count, the indexers and enumeration, except in Cde and Proxy
            // applications.
            DatabaseAlias alias = Add(DatabaseAliasType.AS, name, serverName, databaseName);
            if(alias != null){
				// These settings are assigned after the private Add has committed its transaction,
				// so they are not part of it.
				alias.Driver = driver;
				alias.Settings.KeepConnectionAlive = true;
            }

            return alias;
        }

        /// <summary>
        /// Adds a new Alea-Database alias to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <param name="serverName">The name of the server the new database alias uses by default.</param>
        /// <param name="databaseName">The name of the database the new database alias uses by default.</param>
        /// <param name="driver">The provider driver to be used for the new alias.</param>
        /// <returns>The added database alias on return or <c>null</c> if an error occured.</returns>        
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <seealso cref="DatabaseAliasType.Alea"/>
        public IAleaDatabaseAlias AddAlea(String name, String serverName, String databaseName, ProviderDriver driver)
        {
            DatabaseAlias alias = Add(DatabaseAliasType.Alea, name, serverName, databaseName);
            if(alias != null){
			    // This assumes the settings of an Alea alias implement IAleaSettings. Otherwise
			    // settings is null and the next assignments throw.
			    IAleaSettings settings = alias.Settings as IAleaSettings;
				alias.Driver = driver;
				// With the BIS driver, KeepConnectionAlive keeps the default set up by the private
				// Add.
				if(driver != ProviderDriver.BIS)
					settings.KeepConnectionAlive = true;
				
				// Only the Alea driver gets a secured connection on
				// DatabaseAliasDefaults.AleaSecuredPort, with self-signed certificates accepted.
				// Other drivers keep the port and security defaults.
				if(driver == ProviderDriver.Alea)
				{
                    settings.AcceptSelfSignedCertificate = true;
                    settings.Secured = true; 
		            settings.Port = DatabaseAliasDefaults.AleaSecuredPort;
				}
            }

            return alias;
        }

        /// <summary>
        /// Adds a new TM1-Database alias to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <param name="serverName">The name of the server the new database alias uses by default.</param>
        /// <param name="databaseName">The name of the database the new database alias uses by default.</param>
        /// <returns>The added database alias on return or <c>null</c> if an error occured.</returns>        
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <seealso cref="DatabaseAliasType.TM1"/>
        public ITM1DatabaseAlias AddTM1(String name, String serverName, String databaseName)
        {
            return Add(DatabaseAliasType.TM1, name, serverName, databaseName);
        }

        /// <summary>
        /// Adds a new SAP-Database alias to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <param name="serverName">The name of the server the new database alias uses by default.</param>
        /// <param name="databaseName">The name of the database the new database alias uses by default.</param>
        /// <returns>The added database alias on return or <c>null</c> if an error occured.</returns>        
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <seealso cref="DatabaseAliasType.Sap"/>
        public ISapDatabaseAlias AddSAP(String name, String serverName, String databaseName)
        {
            ISapDatabaseAlias alias = Add(DatabaseAliasType.Sap, name, serverName, databaseName);
            if(alias != null){
				// SAP aliases always get the Alea driver, because the caller cannot pass one.
				alias.Driver = ProviderDriver.Alea;
				alias.Settings.KeepConnectionAlive = true;
            }

            return alias;
        }

        /// <summary>
        /// Adds a new MPC-Database alias to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <param name="serverName">The name of the server the new database alias uses by default.</param>
        /// <param name="databaseName">The name of the database the new database alias uses by default.</param>
        /// <param name="driver">The provider driver to be used for the new alias.</param>
        /// <returns>The added database alias on return or <c>null</c> if an error occured.</returns>
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <seealso cref="DatabaseAliasType.MPC"/>
        public IMPCDatabaseAlias AddMPC(String name, String serverName, String databaseName, ProviderDriver driver)
        {
            IMPCDatabaseAlias alias = Add(DatabaseAliasType.MPC, name, serverName, databaseName);
            if(alias != null){
                alias.Driver = driver;
				alias.Settings.KeepConnectionAlive = true;
            }

            return alias;
        }

        /// <summary>
        /// Adds a new Relational-Database alias to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <param name="serverName">The name of the server the new database alias uses by default.</param>
        /// <param name="databaseName">The name of the database the new database alias uses by default.</param>
        /// <param name="driver">The provider driver to be used for the new alias.</param>
        /// <returns>The added database alias on return or <c>null</c> if an error occured.</returns>
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <seealso cref="DatabaseAliasType.Relational"/>
        public IRelationalDatabaseAlias AddRelational(String name, String serverName, String databaseName, ProviderDriver driver)
        {
            DatabaseAlias alias = Add(DatabaseAliasType.Relational, name, serverName, databaseName);
            if(alias != null){
                // Unlike the OLAP types, relational aliases do not get KeepConnectionAlive set
                // here.
                alias.Driver = driver;
            }

            return alias;
        }

        /// <summary>
        /// Adds a new Data-Link-Database alias to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <param name="serverName">The name of the server the new database alias uses by default.</param>
        /// <param name="databaseName">The name of the database the new database alias uses by default.</param>
        /// <returns>The added database alias on return or <c>null</c> if an error occured.</returns>
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <seealso cref="DatabaseAliasType.DataLink"/>
        public IDataLinkDatabaseAlias AddDatalink(String name, String serverName, String databaseName)
        {
            return Add(DatabaseAliasType.DataLink, name, serverName, databaseName);
        }

        /// <summary>
        /// Adds a new BIS-Database alias to the collection.
        /// </summary>
        /// <param name="name">The name to be used for the new database alias.</param>
        /// <param name="serverName">The name of the server the new database alias uses by default.</param>
        /// <returns>The added database alias on return or <c>null</c> if an error occured.</returns>          
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        /// <seealso cref="DatabaseAliasType.BIS"/>
        public IBISDatabaseAlias AddBIS(String name, String serverName)
        {
            // BIS aliases have no database name, so null is stored as the DatabaseName.
            return Add(DatabaseAliasType.BIS, name, serverName, null);
        }

        #endregion

        #region IExportImport Members

        /// <summary>
        /// Exports all objects of the collection to an XML string.
        /// </summary>
        /// <returns>An XML string contains a complete export of all objects inside the collection.</returns>
        public String Export()
        {
            // A null predicate exports every alias.
            return Export(null);
        }

        /// <summary>
        /// Exports essential objects of a special criterion of the collection to an XML string.
        /// <para>The criterion is given by a delegate method. A metadata object will be exported if and only if the methode on
        /// return is <c>true</c>.</para>
        /// <para>Additionally the essential objects the given object depends on will be exported. Some kind of object by definition does not depend 
        /// on other objects, so only one object information will be exported (e.g. database-alias). Some of the objects does depend on other objects. This relation
        /// will result in an export of all object information the exported object depends on (e.g. subsets the source-cube depends on will be exported).</para>
        /// </summary>
        /// <param name="exportObject">The method to decide which of the objects of the collection will be exported.
        /// <para>This delegate method MUST NOT raise any exceptions.</para></param>
        /// <returns>An XML string contains a partial export of all objects inside the collection selected by the given criterion.</returns>
        public String Export(Predicate<IDatabaseAlias> exportObject)
        {
            // create database objects export manager
            DatabaseAliasExportImportManager exportManager = new DatabaseAliasExportImportManager(parent as IProject);

            // check for items to be exported
            foreach (IDatabaseAlias alias in this.Values<IDatabaseAlias>().Where(a => exportObject == null || exportObject(a)))
            {
                // Every selected alias is registered with the manager before BeginExport, and
                // written only in the second pass. The predicate is therefore called twice per
                // alias and must give the same answer both times. Unlike the indexers and the
                // enumerator, neither pass filters out unsupported aliases. The second pass casts
                // each value to DatabaseAlias, so any other implementation would throw
                // InvalidCastException.
                exportManager.AddForExport(alias);
            }

            exportManager.BeginExport();            
            // write aliases to manager
            foreach (DatabaseAlias alias in this.Values<IDatabaseAlias>().Where(a => exportObject == null || exportObject(a)))
            {
                alias.ExportInternal(exportManager);
            }
            // The result is read from the builder only after EndExport.
            exportManager.EndExport();

            // create & return export information
            return exportManager.Builder.Result;
        }

        /// <summary>
        /// Imports objects into the collection <i>silently</i> from the given XML.
        /// </summary>
        /// <remarks>
        /// <para><b>Import Process</b></para>
        /// <para>The import process might be controlled through the given information about objects to be imported and 
        /// how exceptions occured during import should be handled.</para>
        /// <para><see cref="IImportCallback.ImportingObject">ImportingObject</see> callback is called back before each object from the
        /// setup data (given XML) will be imported. It is up to the caller of the import process to decide if the import of an object
        /// should be done (<see cref="ImportAction.Import">Import</see>), ignored (<see cref="ImportAction.Ignore">Ignore</see>) 
        /// or the import process to be stopped (<see cref="ImportAction.Cancel">Cancel</see>).</para>
        /// <para>The callback may be <c>null</c> that means all objects will be imported in the order as found in the
        /// setup data.</para>
        /// <para>To control the further process of importing at all, you might use the given <see cref="ImportOptions"/> object
        /// or include an <see cref="ImportedObjectDescriptor">metadata descriptor</see> for the application object itself.</para>
        /// 
        /// <para>
        /// To avoid the reporting error, the data source with same UniqueName won't convert to the new alias during the import process as 
        /// well as the new imported data source cannot overwrite the existing data source with the same Id or UniqueName.
        /// This avoids the security issue: an existing foreign connection would be changed without knowledge.
        /// </para>
        /// 
        /// <para>
        /// For Example: we have an old version and new version which alias name and ID are different, we cannot import the same alias to the old version.
        /// In this case, we need to update the connection manually in the new version. 
        /// the old project alias is: The old alias name is 'Torvodex_Demo' and the old alias ID = {89A8F382-CC92-466E-BB90-055903CC3EE7};
        /// the new project alias is: The new alias name is 'Torvodex_Demo' and the new alias ID = {025E668C-78B2-47DF-AD53-0810366233B1}.
        /// Cannot import the old alias {89A8F382-CC92-466E-BB90-055903CC3EE7} to the new project.
        /// </para>
        /// 
        /// <para><b>Control of Imported Objects</b></para>
        /// <para>If the import process was ended successfully it might. Use the given <see cref="ImportedObjectDescriptor">metadata descriptors</see>
        /// Needed objects which is not included in setup data will be or handling of existing metadata objects during import will be controlled by including a
        /// metadata descriptor and changing the value of the <see cref="ImportedObjectInformation.Action">Action</see> property.</para>
        /// </remarks>
        /// <param name="xml">The setup information to be imported.</param>
        /// <returns>The imported objects, that is all updated and/or newly added alias objects. 
        /// If the import could not be executed or ended successfully the returned value will be <c>null</c>.</returns>
        public IEnumerable<IDatabaseAlias> Import(String xml)
        {
            // The silent variant has no callback, so every name conflict is handled by the default
            // Rename action in ImportAlias.
            return Import(xml, null, new ImportOptions());
        }

        #region Import

        /// <summary>
        /// Imports objects into the collection <i>visible</i> from the given XML.
        /// </summary>
        /// <remarks>
        /// <para><b>Import Process</b></para>
        /// <para>The import process might be controlled through the given information about objects to be imported and 
        /// how exceptions occured during import should be handled.</para>
        /// <para><see cref="IImportCallback.ImportingObject">ImportingObject</see> callback is called back before each object from the
        /// setup data (given XML) will be imported. It is up to the caller of the import process to decide if the import of an object
        /// should be done (<see cref="ImportAction.Import">Import</see>), ignored (<see cref="ImportAction.Ignore">Ignore</see>) 
        /// or the import process to be stopped (<see cref="ImportAction.Cancel">Cancel</see>).</para>
        /// <para>The callback may be <c>null</c> that means all objects will be imported in the order as found in the
        /// setup data.</para>
        /// <para>To control the further process of importing at all, you might use the given <see cref="ImportOptions"/> object
        /// or include an <see cref="ImportedObjectDescriptor">metadata descriptor</see> for the application object itself.</para>
        /// 
        /// <para>
        /// To avoid the reporting error, the data source with same UniqueName won't convert to the new alias during the import process as 
        /// well as the new imported data source cannot overwrite the existing data source with the same Id or UniqueName.
        /// This avoids the security issue: an existing foreign connection would be changed without knowledge.
        /// </para>
        /// 
        /// <para>
        /// For Example: we have an old version and new version which alias name and ID are different, we cannot import the same alias to the old version.
        /// In this case, we need to update the connection manually in the new version. 
        /// the old project alias is: The old alias name is 'Torvodex_Demo' and the old alias ID = {89A8F382-CC92-466E-BB90-055903CC3EE7};
        /// the new project alias is: The new alias name is 'Torvodex_Demo' and the new alias ID = {025E668C-78B2-47DF-AD53-0810366233B1}.
        /// Cannot import the old alias {89A8F382-CC92-466E-BB90-055903CC3EE7} to the new project.
        /// </para>
        /// 
        /// <para><b>Control of Imported Objects</b></para>
        /// <para>If the import process was ended successfully it might. Use the given <see cref="ImportedObjectDescriptor">metadata descriptors</see>
        /// Needed objects which is not included in setup data will be or handling of existing metadata objects during import will be controlled by including a
        /// metadata descriptor and changing the value of the <see cref="ImportedObjectInformation.Action">Action</see> property.</para>
        /// </remarks>
        /// <param name="xml">The setup information to be imported.</param>
        /// <param name="callback">The object used for several purposes during import.</param>
        /// <param name="options">The import options which should be used for overall decision about how to import setup data.</param>
        /// <returns>The imported objects, that is all updated and/or newly added alias objects. 
        /// If the import could not be executed or ended successfully the returned value will be <c>null</c>.</returns>
        /// <remarks>
        /// <para><em>Do only use, if you know what you are doing!</em></para>
        /// </remarks>
        public IEnumerable<IDatabaseAlias> Import(String xml, IImportCallback callback, ImportOptions options)
        {
            // A null options argument is treated as default options.
            if(options == null)
                options = new ImportOptions();

            IEnumerable<IDatabaseAlias> retVal = null;

            // create database objects export manager and initialize it
            DatabaseAliasExportImportManager manager = null;
            try
            {
                manager = new DatabaseAliasExportImportManager(parent as IProject, xml, callback, options);
                // An early return still runs the finally block, so EndImport is called with false.
                if (!manager.BeginImport(false))
                    return null;

                // XML holding any other content type is not imported. retVal stays null, and the
                // method returns null after EndImport(false).
                if(manager.Content == EltaNor.Common.ContentType.DatabaseAlias)
                {
                    if (!manager.ForEachDescriptor<DatabaseAliasExportImportManager.DatabaseAliasDescriptor>(descriptor => ImportAlias(manager, descriptor)))
                        return null;

                    // OfType is lazy, so ImportedObjects is read when the caller enumerates the
                    // result, not here.
                    retVal = manager.ImportedObjects.OfType<IDatabaseAlias>();
                }
            }
            finally
            {                
                // EndImport is told whether the import succeeded. If it reports failure, a
                // successful result is discarded and null is returned.
                if (!manager.EndImport(retVal != null))
                    retVal = null;
            }

            return retVal;
        }

        /// <summary>
        /// Import a single alias.
        /// </summary>
        /// <param name="manager">The import manager.</param>
        /// <param name="info">The database alias descriptor.</param>
        /// <returns><c>True</c> if successful otherwise <c>false</c>.</returns>
        private bool ImportAlias(ExportImportManager manager, DatabaseAliasExportImportManager.DatabaseAliasDescriptor info)
        {       
            // get import action
            ImportAction action = ImportAction.New;

            // The conflict lookup goes through the name indexer: it ignores case and sees
            // supported aliases only.
            DatabaseAlias alias = this[info.UniqueName] as DatabaseAlias;
            if(alias != null)
            {
                // If ID comparison is enabled and the IDs match, the callback is never asked. The
                // else branch then creates a new alias with the imported name, and ImportInternal
                // runs with overwrite false, because action is still Rename.
                if(!manager.Options.UseIdComparison || info.Id != alias.ID)
                {
                    // call back application and delegate import decision to application, if teh
                    // project alias has been changed - to avoid a theoretical security issue - a connection
                    // might be changed due to the absence of security checks on alias level - overwrite should 
                    // be the last chance
                    var info1 = new ImportedObjectInformation(ContextObjectType.DatabaseAlias, info.UniqueName, true, false, newName => this[newName] == null);
                    // Without a callback, action stays Rename and info1.NewObjectName is taken as
                    // is. The predicate passed above accepts a new name only if no supported alias
                    // already uses it, compared without case.
                    if (manager.ImportCallback != null)
                        action = manager.ImportCallback.ImportingObject(info1);

                    // action must be in (Rename, Overwrite, Ignore, Cancel)
                    if (action == ImportAction.Replace)
                    {
                        // overwrite selected, the object to be imported will replace the existing project alias
                        if (!alias.Logout())
                            return false;
                    }
                    else if (action == ImportAction.New)
                    {
                        // drop exit wise so that the project alias does look like a complete new created one
                        // and only data to be imported is available
                        alias = null;
                        // The descriptor is renamed so that the Add and ImportInternal calls below
                        // use the new name.
                        info.UniqueName = info1.NewObjectName;
                    }
                    else if (action == ImportAction.Cancel)
                    {
                        // ignore on hand of application so go to next dependency
                        // there might be other dependencies with Overwrite
                        return true;
                    }
                }
                else
                    // overwrite without mercy

                    // drop exit wise so that the project alias does look like a complete new created one
                    // and only data to be imported is available
                    alias = null;
            }                

            // This point is reached when no alias had the name, after Rename, or after the ID
            // match. Add fills in empty server and database names; the imported data supplies the
            // real ones. Exceptions from Add are not caught here.
            if (alias == null)
            {
                // project alias not found or might not exist in current setup so create in
                alias = Add(info.AliasType, info.UniqueName, string.Empty, string.Empty);
                if (alias == null)
                    return false;
            }

            // import all aliases data data
            if (!alias.ImportInternal(manager, info.UniqueName, action == ImportAction.Replace))
                return false;

            // Only Overwrite lets ImportInternal replace data on an existing alias; every other
            // path imports into a newly added alias.
            return true;
        }
        #endregion

        #endregion
        
        #region IExtensionHost Members

        /// <summary>
        /// This method will be called during service localization.
        /// </summary>
        /// <typeparam name="T">The interface type to get an instance of.</typeparam>
        /// <returns>An instance of interface <typeparamref name="T">T</typeparamref> or <c>null</c>.</returns>
        public T Service<T>() where T : class
        {
            // Only an exact request for ProjectDataSources is answered. Asking for
            // DatabaseAliases, a base type or an interface returns null.
            return (typeof(T) == typeof(ProjectDataSources)) ? this as T : default(T);
        }
        #endregion
        
        #region IEnumerable Members

        /// <summary>
        /// Gets the enumerator over all collection objects.
        /// </summary>
        /// <returns>Enumerator object over the collection of objects.</returns>
        public IEnumerator<IDatabaseAlias> GetEnumerator()
        {
            // This uses the same filter as Count and the indexers. It is evaluated lazily, so
            // support is checked while the caller enumerates.
            return this.Values<IDatabaseAlias>().Where(alias => IsSupported(alias.Type, alias.Driver)).GetEnumerator();
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            // The non-generic enumerator delegates to the generic one, so it applies the same
            // filter.
            return GetEnumerator();
        }

        #endregion

        #region Events...

        /// <summary>
        /// Occurs after a new <see cref="DatabaseAlias"/> has been added to the collection.
        /// </summary>
        public event EventHandler<DatabaseAliasEventArgs> Added;

        /// <summary>
        /// Occurs before the collection will be refreshed.
        /// </summary>
        public event EventHandler<EventArgs> Refreshing;

        /// <summary>
        /// Occurs after the collection has been refreshed.
        /// </summary>
        public event EventHandler<EventArgs> Refreshed;

        #endregion Events...

        #region Properties...

        /// <summary>
        /// Gets the parent.
        /// </summary>
        public OlapSubSystem Parent
        {
            // The OLAP subsystem is looked up again on every read. IsSupported and
            // AssureAliasSupported reach the application info and callback through it.
            get { return (parent as IProject).SubSystems[SubSystemType.Olap] as OlapSubSystem; }        
        }
      
        #endregion Properties...

        #region Implementation...

        #region Members...

        /// <summary>
        /// Add an alias to the collection.
        /// </summary>
        /// <param name="type">Alias type.</param>
        /// <param name="name">Alias name.</param>
        /// <param name="serverName">Server name.</param>
        /// <param name="databaseName">Database name.</param>
        /// <returns>The data alias added; else <c>null</c>.</returns>
        /// <exception cref="CollectionAddException">If an error occured during save of changes.</exception>
        private DatabaseAlias Add(DatabaseAliasType type, String name, String serverName, String databaseName)
        {
            // make sure database alias type is supported 
            // for current application
            AssureAliasSupported(type, ProviderDriver.Unknown);

            // AssureAliasSupported runs before this try. An unsupported type therefore escapes as
            // InvalidOperationException, not wrapped and with no transaction to roll back.
            try
            {
                // data source and an initial project alias will be created
                Root().BeginTransaction(new string[] { ProjectDataSource.ObjectName(), ProjectAlias.ObjectName() });

                // create new database alias
                var alias = base.Add(type.Identification()) as DatabaseAlias;

                // make sure there is an active alias - the one and only one created by application
                alias.TheOnlyAlias = alias.ProjectAliass.Add();
                
                // set defaults
                AuthenticationType authentication = AuthenticationType.Basic;            
                // Alea and MPC default to DecisionWare authentication and AS to Windows. TM1, SAP,
                // relational, data-link and BIS aliases keep Basic.
                switch (type)
                {
                    case DatabaseAliasType.Alea:
                    case DatabaseAliasType.MPC:
                        authentication = AuthenticationType.DecisionWare;
                        break;
                    case DatabaseAliasType.AS:
                        authentication = AuthenticationType.Windows;
                        break;
                }

                // The names are assigned only after the project alias exists. Nothing is saved
                // until the Update calls below.
                alias.UniqueName = name;
                alias.ServerName = serverName;
                alias.DatabaseName = databaseName;
                alias.DefaultUserSettings.Authentication = authentication;

                // save
                alias.Update();
                // The alias, its single project alias and the default user settings are all saved
                // before the commit. A failure in any of them rolls back all three.
                alias.TheOnlyAlias.Update();
                alias.GetDefaultUserSettings().DWSettings.Update();

                // Added is raised only after a successful commit.
                Root().CommitTransaction();

                // call event handler
                if (Added != null)
                    Added(this, new DatabaseAliasEventArgs(alias));
            
                // This method never returns null. A failure, including a null from base.Add that
                // makes the next line throw, is rolled back and rethrown as
                // CollectionAddException.
                return alias;
            }
            catch (Exception exception)
            {
                // The transaction covers both the data source and the project alias object names,
                // so the rollback removes both.
                Root().RollbackTransaction();
                throw new CollectionAddException(this.Parent.Parent.Parent.Parent.Parent, exception, ProjectDataSource.ObjectName());
            }
        }

        /// <summary>
        /// Indicates if the given type and driver is supported by the collection.
        /// </summary>
        /// <param name="type">The alias type to be given.</param>
        /// <param name="driver">The driver to be given or <see cref="ProviderDriver">ProviderDriver.Unknown</see>.</param>
        /// <returns>True, if an item of the given type and driver is supported by the collection; False, otherwise.</returns>
        private bool IsSupported(DatabaseAliasType type, ProviderDriver driver)
        {
            // Cde and Proxy applications see every alias, whatever the callback answers.
            if (Parent.ApplicationInfo.Type == ApplicationType.Cde || Parent.ApplicationInfo.Type == ApplicationType.Proxy)
                return true;

            return Parent.Callback.IsAliasSupported(type, driver);
        }

        /// <summary>
        /// Defends the given alias type.
        /// </summary>
        /// <param name="type">The alias type to be given.</param>
        /// <param name="driver">The driver to be given or <see cref="ProviderDriver">ProviderDriver.Unknown</see>.</param>
        private void AssureAliasSupported(DatabaseAliasType type, ProviderDriver driver)
        {
            // Unlike IsSupported, there is no Cde or Proxy bypass here, so adding can still be
            // refused in those applications.
            bool isSupported = Parent.Callback.IsAliasSupported(type, driver);

            if (!isSupported)
                throw new InvalidOperationException("This alias type is not supported.");
        }

        #endregion Members...

        #region Fields...

        private Project parent;

        #endregion Fields...

        #endregion Implementation...
    }
}
