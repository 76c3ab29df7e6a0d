/*
 * Keeps the report objects of one report context in a collection keyed by context object ID, and
 * turns them to and from XML. ReportContext creates its ReportObjects lazily and fills it through
 * LoadContext. LoadContext reads the report's stored XML when no engine ID is set, then adds
 * inherited copies of the style's objects through RefreshInherited. ReportObjects calls back into
 * its context to ask whether an object may be removed, and to bump the shared timestamp on
 * removals and on list changes. Objects marked Inherited give way to loaded or added objects with
 * the same ID, and SaveXml never writes them. ReportContext also finds context objects by ID or
 * name, and copies and pastes report variables as XML.
 */
using QuateTo.Tools.Xml;
using System;
using System.Collections.Generic;
using System.Linq;

using EltaNor.Common;
using EltaNor.OlapObjectModel;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;
using EltaNor.ObjectModel.Resources;
using EltaNor.ObjectModel.bridaLor;
using EltaNor.ObjectModel.bridaLor.Engine;

/// <summary>
/// Summary description for ReportContext
/// </summary>
namespace EltaNor.ObjectModel.bridaLor
{
	internal sealed class ReportObjects : Dictionary<ContextObjectID, IReportObject>, IReportObjects
	{
        /// <summary>
        /// The owning context. Every ReportObject created here receives it, and each removal must
        /// first pass its OnRemoveObject check.
        /// </summary>
        private ReportContext parent = null;

		internal ReportObjects(ReportContext _parent)
		{
            this.parent = _parent;
		}

        /// <summary>
        /// Creates the local list name.
        /// </summary>
        /// <param name="ObjectName">Name of the object.</param>
        public string CreateLocalListName(string ObjectName)
        {
            return String.Format(Strings.LOCAL_LIST_NAME_FORMAT, ObjectName);
        }

        #region IReportObjects Members

        public IReportObject this[int index]
        {
            get
            {
                // An out-of-range index returns null instead of throwing.
                if (index < 0 || index >= this.Count)
                    return null;

                // Walks Values in the dictionary's enumeration order. Position is therefore not
                // tied to insertion order. With three objects, index 2 gives the third object
                // enumerated and index 3 gives null.
                int i = 0;
                foreach (ReportObject obj in this.Values)
                {
                    if (i == index)
                        return obj;
                    i++;
                }
                return null;
            }
        }

        public IReportObject this[ContextObjectID id]
        {
            get
            {
                // A missing ID yields null rather than a KeyNotFoundException.
                if (base.ContainsKey(id))
                    return base[id];
                return null;
            }
        }

        public IReportObject this[string name]
        {
            get
            {
                // The search is linear, ignores case and returns the first match. "Sales"
                // therefore finds an object named "SALES".
                foreach (ReportObject obj in this.Values)
                    if (String.Compare(obj.Name, name, true) == 0)
                        return obj;
                return null;
            }
        }

        /// <summary>
        /// An existing non-inherited object with the same ID blocks the add, and the method returns
        /// null. An inherited one is replaced by the new local object. The new object is hooked to
        /// its list's events before it is stored, and Added is raised last.
        /// </summary>
        public IReportObject Add(ContextObjectID id, string uniqueName)
        {
            if (base.ContainsKey(id))
            {
                if (this[id].Inherited)
                    base.Remove(id);
                else
                    return null;
            }

            ReportObject reportObject = new ReportObject(this.parent, id, uniqueName);
            this.RegisterReportObject(reportObject);

            base.Add(id, reportObject);
            if (this.Added != null)
                this.Added(this, new ReportObjectEventArgs(reportObject));
            return reportObject;
        }

        /// <summary>
        /// Works the same as the two-argument Add, but the ReportObject is built from the given XML
        /// definition.
        /// </summary>
        public IReportObject Add(ContextObjectID id, string uniqueName, string xmlDefinition)
        {
            if (base.ContainsKey(id))
            {
                if (this[id].Inherited)
                    base.Remove(id);
                else
                    return null;
            }

            ReportObject reportObject = new ReportObject(this.parent, id, uniqueName, xmlDefinition);
            this.RegisterReportObject(reportObject);

            base.Add(id, reportObject);
            if (this.Added != null)
                this.Added(this, new ReportObjectEventArgs(reportObject));
            return reportObject;
        }

        /// <summary>
        /// Resolves the object through the positional indexer. If the context vetoes removal (an
        /// inherited object outside a style report), nothing changes and Deleted is not raised.
        /// Otherwise the object is unhooked from its list's events after leaving the dictionary, so
        /// Deleted handlers see the collection without it.
        /// </summary>
        public void Remove(int index)
		{
            IReportObject obj = this[index];
            if (obj != null && this.parent.OnRemoveObject(obj))
            {
				this.parent.UpdateTimeStamp();
                base.Remove(obj.ContextObject.ID);
                this.UnregisterReportObject(obj);
                if (this.Deleted != null)
                    this.Deleted(this, new ReportObjectEventArgs(obj));
			}
		}

        /// <summary>
        /// Works like removal by position, but looks the object up by ID.
        /// </summary>
        public void Remove(ContextObjectID id)
		{
            IReportObject obj = this[id];
            if (obj != null && this.parent.OnRemoveObject(obj))
            {
				this.parent.UpdateTimeStamp();
                base.Remove(id);
                this.UnregisterReportObject(obj);
                if (this.Deleted != null)
                    this.Deleted(this, new ReportObjectEventArgs(obj));
			}
		}

        /// <summary>
        /// Works like removal by position, but the lookup ignores case and takes the first name
        /// match.
        /// </summary>
        public void Remove(string name)
		{
            IReportObject obj = this[name];
            if (obj != null && this.parent.OnRemoveObject(obj))
            {
				this.parent.UpdateTimeStamp();
                base.Remove(obj.ContextObject.ID);
                this.UnregisterReportObject(obj);
                if (this.Deleted != null)
                    this.Deleted(this, new ReportObjectEventArgs(obj));
			}
		}

        /// <summary>
        /// Inherited objects are gathered first because removing dictionary entries while
        /// enumerating it throws. This removal raises no Deleted event and leaves the timestamp
        /// alone.
        /// </summary>
        public void ClearInherited()
        {
            List<IReportObject> objList = new List<IReportObject>();
            foreach (IReportObject obj in this)
            {
                if (obj.Inherited)
                    objList.Add(obj);
            }

            foreach (IReportObject obj in objList)
            {
                base.Remove(obj.ContextObject.ID);
            }
        }

        /// <summary>
        /// Rebuilds the inherited objects. Only Standard and Link reports have a style, so other
        /// report types end up with no inherited objects.
        /// </summary>
        public void RefreshInherited()
        {
            this.ClearInherited();

            //Clone context objects from the report style
            IReportStyle reportStyle = null;
            if (parent.Parent.Type == ReportType.Standard)
                reportStyle = (this.parent.Parent as Report).Style;
            else if (parent.Parent.Type == ReportType.Link)
                reportStyle = (this.parent.Parent as ReportLink).Style;

            if (reportStyle != null)
            {

                bool cloneObjects = true;

                // A context whose engine page is ReportView receives no style copies.
                if (this.parent.EngineID != null)
                {
                    if (this.parent.EngineID.Page.Equals(PageID.ReportView))
                        cloneObjects = false;
                }

                if (cloneObjects)
                {
                    foreach (ReportObject obj in reportStyle.ReportDefinitionContext.ReportObjects)
                    {
                        // A local object with the same ID takes precedence, so the style's object
                        // is skipped.
                        if (!base.ContainsKey(obj.ID))
                        {
                            // Copies the style object by saving it to XML and loading that XML
                            // into a new ReportObject owned by this context. The copy is not
                            // hooked to list events and raises no Added event.
                            XmlBuilder builder = new XmlBuilder("ReportObject_clone", 2);
                            obj.SaveXml(builder);

                            XmlLoader loader = new XmlLoader(builder.Result, true);

                            ReportObject cloned = new ReportObject(this.parent);
                            loader.SelectElement("ReportObject");
                            if (cloned.LoadXml(loader, null))
                            {
                                base.Add(cloned.ID, cloned);
                                // Inherited is set on the stored copy. SaveXml therefore leaves it
                                // out, and Clear and Remove keep it unless this is a style report.
                                cloned.Inherited = true;
                            }
                            loader.UnselectElement();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Clears this instance.
        /// </summary>
        public void Clear()
        {
            // Splits the objects into those the context refuses to remove (kept) and the rest. The
            // dictionary is then cleared and the kept ones re-added, because removing entries
            // while enumerating would throw.
            List<IReportObject> parentObjectsList = new List<IReportObject>();
            List<IReportObject> childObjectsList = new List<IReportObject>();
            foreach (IReportObject obj in this)
            {
                if (!parent.OnRemoveObject(obj))
                {
                    parentObjectsList.Add(obj);
                    continue;
                }
                childObjectsList.Add(obj);
            }

            // The timestamp changes only when something is actually removed. With 5 objects and 2
            // kept, 2 != 5, so the timestamp is updated. With all 5 kept, or with none present, it
            // is not.
            if ((this.Count > 0) && (parentObjectsList.Count != this.Count))
                parent.UpdateTimeStamp();

            base.Clear();

            foreach (IReportObject obj in parentObjectsList)
            {
                base.Add(obj.ContextObject.ID, obj);
            }

            // Removed objects are unhooked and reported only once the dictionary holds its final
            // contents.
            foreach (IReportObject obj in childObjectsList)
            {
                this.UnregisterReportObject(obj);
                if (this.Deleted != null)
                    this.Deleted(this, new ReportObjectEventArgs(obj));
            }
        }


        public void Refresh()
		{
			// Only a definition context (no engine ID) is reloaded from the report's XML. An
			// engine context just raises Refreshed.
			if (parent.EngineID == null)
			{
				foreach (IReportObject obj in this)
					UnregisterReportObject(obj);

				base.Clear();
				// LoadContext finds this collection already empty. It loads the stored objects and
				// then re-adds the inherited copies.
				parent.LoadContext(null);
			}

			if ( this.Refreshed != null )
				this.Refreshed(this, EventArgs.Empty);
		}

        /// <summary>
        /// Hides Dictionary's own enumerator, so foreach over this collection yields the values
        /// instead of key/value pairs. Every loop over this class relies on that.
        /// </summary>
        public IEnumerator<IReportObject> GetEnumerator()
        {
            return base.Values.GetEnumerator();
        }

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<ReportObjectEventArgs> Added;
        public event EventHandler<ReportObjectEventArgs> Deleted;
		#endregion

            #region IXmlObject Members

        /// <summary>
        /// Each child element becomes a new ReportObject. The updater is passed on to each object's
        /// LoadXml.
        /// </summary>
        public bool LoadXml(XmlLoader loader, ContextObjectIDManager updater)
        {
            if (loader == null)
                return false;

            return loader.ForEachChildElement(delegate() {
                ReportObject obj = new ReportObject(this.parent);
                if (obj.LoadXml(loader, updater))
                {
                    // A loaded object with a taken ID replaces the existing one only when that one
                    // is inherited. Otherwise it is dropped, yet it still counts as loaded. Loaded
                    // objects are not hooked to list events and raise no Added event.
                    if (base.ContainsKey(obj.ID))
                    {
                        if (this[obj.ID].Inherited)
                        {
                            base.Remove(obj.ID);
                            base.Add(obj.ID, obj);
                        }
                    }
                    else
                        base.Add(obj.ID, obj);
                    return true;
                }
                // A child that fails to load returns false to ForEachChildElement.
                return false;
            });
        }

		public void SaveXml(XmlBuilder builder)
		{
			foreach ( ReportObject obj in this )
			{
				// Only local objects are written. Inherited ones come back from the style through
				// RefreshInherited after the next load.
				if ( !obj.Inherited )
					obj.SaveXml(builder);
			}
		}

		#endregion

        /// <summary>
        /// Hooks the object's list so that list updates and refreshes bump the context timestamp.
        /// This is skipped for a DWServerAPI application, where the reporting subsystem is reached
        /// through the owning report's chain of parents.
        /// </summary>
        private void RegisterReportObject(IReportObject _reportObject)
        {
            ReportingSubSystem ss = this.parent.Parent.Parent.Catalog.Parent.SubSystems[SubSystemType.Reporting] as ReportingSubSystem;
            if (ss != null && ss.ApplicationInfo.Type == ApplicationType.DWServerAPI)
                return;

            if (_reportObject != null && _reportObject.List != null)
            {
                _reportObject.List.Updated += new EventHandler<EventArgs>(List_Updated);
                _reportObject.List.Refreshed += new EventHandler<EventArgs>(List_Refreshed);
            }
        }

        /// <summary>
        /// Applies the same DWServerAPI check as RegisterReportObject, so hooks and unhooks stay
        /// paired. Removing a new delegate instance works because delegates compare equal when
        /// target and method match.
        /// </summary>
        private void UnregisterReportObject(IReportObject _reportObject)
        {
            ReportingSubSystem ss = this.parent.Parent.Parent.Catalog.Parent.SubSystems[SubSystemType.Reporting] as ReportingSubSystem;
            if (ss != null && ss.ApplicationInfo.Type == ApplicationType.DWServerAPI)
                return;

            if (_reportObject != null && _reportObject.List != null)
            {
                _reportObject.List.Updated -= new EventHandler<EventArgs>(List_Updated);
                _reportObject.List.Refreshed -= new EventHandler<EventArgs>(List_Refreshed);
            }
        }

        /// <summary>
        /// Refreshing a list counts as a change to the whole context.
        /// </summary>
        private void List_Refreshed(object sender, EventArgs e)
        {
            if (this.parent != null)
                this.parent.UpdateTimeStamp();
        }

        private void List_Updated(object sender, EventArgs e)
        {
            if (this.parent != null)
                this.parent.UpdateTimeStamp();
        }
    }

	/// <summary>
	/// Owns the report objects and variables of one report. With a null engine ID it serves the
	/// report's stored definition. With an engine ID it serves an engine context, which keeps its
	/// own variables and loads no stored objects.
	/// </summary>
	internal sealed class ReportContext : IReportContext
	{
        private ReportBase parent = null;

        private ReportObjects reportObjects = null;

        private ReportContextObject contextObject = null;
		/// <summary>
		/// Set only by UpdateTimeStamp. It holds DateTime.MinValue until the first change.
		/// </summary>
		private DateTime timeStamp;
        private EngineContextID engineID = null;

        private ReportEngineVariables reportVariables = null;

        public ReportContext(ReportBase _parent, EngineContextID _engineID)
        {
            this.parent = _parent;
            this.engineID = _engineID;
        }

        #region IReportContext Members

        public EngineContextID EngineID
		{
            get { return this.engineID; }
		}

        public IReportBase Parent
		{
            get { return this.parent; }
        }

        public IReportObjects ReportObjects
		{
			get
			{
                // The field is assigned before LoadContext runs. LoadXml reads this property
                // again, and without the assignment the call would recurse without end.
                if (this.reportObjects == null)
                {
                    this.reportObjects = new ReportObjects(this);
                    this.LoadContext(null);
                }
                return this.reportObjects;
			}
		}

        public IReportVariables ReportVariables
		{
			get
			{
                // A definition context shares the report's variables. An engine context creates
                // its own variable set on first use.
                if (engineID == null)
                    return this.parent.ReportVariables;

                if (this.reportVariables == null)
                    this.reportVariables = new ReportEngineVariables(this);

                return this.reportVariables;
			}
		}

        public IContextObject ContextObject
		{
			get
			{
                if (contextObject == null)
                {
                    contextObject = new ReportContextObject(this);
                }
                return contextObject;
			}
		}

		public bool Refresh()
		{
            // A definition context drops its object collection, so the next ReportObjects access
            // reloads it from XML. The method returns true in every case.
            if (engineID == null)
            {
                reportObjects = null;
                this.ReportVariables.Refresh();
            }

            if (this.Refreshed != null)
                this.Refreshed(this, EventArgs.Empty);
            return true;
		}

        public bool UpdateFrom(IReportContext sourceContext)
		{
            if (sourceContext == null)
                return false;

            ReportContext context = sourceContext as ReportContext;

            // When both engine IDs compare equal with ==, nothing is copied and the result is
            // still true.
            if (this.engineID == context.engineID)
				return true;

            // Writes the source's serialized objects into this report's stored context, then
            // reloads this context's objects.
            this.parent.DWReport.XMLContext = context.SaveXml();

            this.LoadContext(null);
            return true;
        }

        /// <summary>
        /// Produces the XML that PasteVariables reads back.
        /// </summary>
        public string CopyVariables()
        {
			XmlBuilder builder = new XmlBuilder("ReportVariables", 1);
            this.ExportVariablesInternal(builder);
            return builder.Result;
        }

        /// <summary>
        /// Accepts a ReportVariables element holding several variables, or a single ReportVariable,
        /// whether as a child element or as the current node. Variables are never overwritten here.
        /// The manager's Updater, which maps pasted IDs to new IDs, is returned on success.
        /// Otherwise the result is null.
        /// </summary>
        public ContextObjectIDManager PasteVariables(IImportCallback callback, string xml)
        {
            ReportPackageManager manager = new ReportPackageManager(this.parent.Parent.Catalog.Parent, xml, callback, null);
            if (manager.Loader.SelectElement("ReportVariables"))
            {
                // Unselects again because ImportVariablesInternal selects the ReportVariables
                // element itself.
                manager.Loader.UnselectElement();
                if (this.ImportVariablesInternal(manager, false))
                    return manager.Updater;
            }
            else if (manager.Loader.SelectElement("ReportVariable"))
            {
                if (this.ImportVariableInternal(manager, false, null))
                    return manager.Updater;

            }
            else if (String.Compare(manager.Loader.NodeName, "ReportVariable") == 0)
            {
                if (this.ImportVariableInternal(manager, false, null))
                    return manager.Updater;
            }
            return null;
        }

        public event EventHandler<EventArgs> Refreshed;
		#endregion

		#region IReportContext2 Members

        /// <summary>
        /// Has the same shape SaveXml writes for a context with no objects.
        /// </summary>
        public static string EmptyDefinition
        {
            get
            {
				XmlBuilder builder = new XmlBuilder("ReportContext", 2);
                builder.BeginElement("ReportObjects");
                builder.EndElement();
                return builder.Result;
            }
		}

        public string Definition
        {
            get
            {
                // If the objects were never loaded, or were dropped by Refresh or the setter, the
                // stored XML comes back unchanged. Otherwise the current objects are serialized,
                // unsaved changes included.
                if (this.reportObjects == null)
                {
                    return this.parent.DWReport.XMLContext;
                }
                else
                    return this.SaveXml();
            }
            set
            {
                // Drops the collection so the next ReportObjects access rebuilds it through
                // LoadContext.
                this.reportObjects = null;
                this.parent.DWReport.XMLContext = value;
            }
        }

		public DateTime TimeStamp
		{
            get { return this.timeStamp; }
		}

		#endregion

		public void UpdateTimeStamp()
		{
			// Uses local time.
			this.timeStamp = DateTime.Now;
		}

		/// <summary>
		/// Inherited objects may be removed only in a Style report. Elsewhere RefreshInherited
		/// recreates them from the style. o must be a ReportObject, because the as-cast result is
		/// used directly.
		/// </summary>
		public bool OnRemoveObject(IReportObject o)
		{
			if ( (o as ReportObject).Inherited && parent.Type != ReportType.Style)
				return false;

			return true;
		}

		public IContextObject FindContextObject(ContextObjectID id)
		{
			if ( id == null )
				return null;

            // A Report ID matches only this report's own ID. Any other ID, type or miss yields
            // null.
            if (id.Type == ContextObjectType.Report)
            {
                if (id.ID == this.parent.ID)
                    return this.ContextObject;
            }
            else if (id.Type == ContextObjectType.ReportList || id.Type == ContextObjectType.ReportList)
			{
                // Accessing ReportObjects may load the context first.
                IReportObject obj = this.ReportObjects[id];
                if (obj != null)
					return obj.ContextObject;
            }
            else if (id.Type == ContextObjectType.PointOfView)
            {
                // Points of view are searched only in Standard reports.
                if (parent.Type == ReportType.Standard)
                {
                    Report report = parent as Report;
                    IPointOfView pov = report.PointOfViews[id.ID];
                    if (pov != null)
                        return pov.ContextObject;
                }
            }
            else if (id.Type == ContextObjectType.ReportVariable)
			{
                IReportVariable variable = this.ReportVariables[id.ID];
                if (variable != null)
					return variable.ContextObject;
			}

			return null;
		}

		public IContextObject FindContextObject(ContextObjectType type, string name)
		{
            if (type == ContextObjectType.Report)
            {
                // For the Report type the name is ignored, and this context's own object is
                // returned.
                return this.ContextObject;
            }
            else if (type == ContextObjectType.ReportList || type == ContextObjectType.ReportList || type == ContextObjectType.ReportList)
            {
                IReportObject obj = this.ReportObjects[name];
                if (obj != null)
                    return obj.ContextObject;
            }
            else if (type == ContextObjectType.PointOfView)
            {
                if (parent.Type == ReportType.Standard)
                {
                    Report report = parent as Report;
                    foreach (IPointOfView pov in report.PointOfViews)
                        if (String.Compare(pov.LocalizedName, name, true) == 0)
                            return pov.ContextObject;
                }
            }
            else if (type == ContextObjectType.ReportVariable)
			{
                IReportVariable variable = this.ReportVariables[name];
                if (variable != null)
                    return variable.ContextObject;
			}

			return null;
		}

		public void ExportVariablesInternal(XmlBuilder builder)
		{
			builder.BeginElement("ReportVariables");

            // A definition context holds ReportDefinitionVariable items and an engine context
            // holds ReportEngineVariable items. The foreach casts depend on that.
            if (engineID == null)
            {
                foreach (ReportDefinitionVariable variable in this.ReportVariables)
                {
                    variable.Copy(builder);
                }
            }
            else
            {
                foreach (ReportEngineVariable variable in this.ReportVariables)
                {
                    variable.Copy(builder);
                }
            }

			builder.EndElement();
		}

		/// <summary>
		/// With overwrite, the existing non-system variables are snapshotted. Each replaced
		/// variable is taken off the list, and the rest are deleted after the import. Example: with
		/// A, B and C present, importing A and D replaces A, adds D and deletes B and C. Without
		/// overwrite nothing is deleted. The result is false only when no ReportVariables element
		/// is found.
		/// </summary>
		public bool ImportVariablesInternal(PackageManager manager, bool overwrite)
		{
			if ( !manager.Loader.SelectElement("ReportVariables") )
				return false;

            List<IReportVariable> currentVariables = null;

            if (overwrite)
            {
                // ToList makes a separate list, so removing from it leaves the variable collection
                // untouched.
                currentVariables = (from v in this.ReportVariables where !v.IsSystemVariable select v).ToList();
            }

            manager.Loader.ForEachChildElement(delegate() {
                return ImportVariableInternal(manager, overwrite, currentVariables);
            });

			manager.Loader.UnselectElement();

            if (currentVariables != null)
            {
                foreach (IReportVariable variable in currentVariables)
                    variable.Delete();
            }
			return true;
		}

        public bool ImportVariableInternal(PackageManager manager, bool overwrite, List<IReportVariable> currentVariables)
		{
			// The loader must already be on a ReportVariable element, or nothing is imported.
			if ( String.Compare(manager.Loader.NodeName, "ReportVariable") != 0 )
				return false;

			Guid ID;
			manager.Loader.ReadAttribute("ID", out ID);

			bool systemVariable;
			manager.Loader.ReadAttribute("SystemVariable", out systemVariable);

			string name;
			manager.Loader.ReadAttribute("Name", out name);

            string description;
			string value;
			string defaultValue;
            bool persistent;

			// A system variable carries only ID, name and flag. Its other fields default to null
			// or false.
			if ( !systemVariable )
			{
				manager.Loader.ReadElement("Description", out description);
				manager.Loader.ReadElement("Value", out value);
				manager.Loader.ReadElement("DefaultValue", out defaultValue);
                manager.Loader.ReadElement("Persistent", out persistent);
            }
			else
            {
                description = null;
				value = null;
                defaultValue = null;
                persistent = false;
            }

			IReportVariable variable = this.ReportVariables[name];
			// A system variable that already exists is kept as is; it is only updated and mapped.
			// A non-system name clash is resolved as follows.
			if ( !systemVariable && variable != null )
            {
                bool valueIgnored = manager.Options.IsReportVariableIgnored(name);

                // The delegate lets the import callback test whether a candidate new name is free.
                ImportedObjectInformation info = new ImportedObjectInformation(variable.ContextObject.Type, name, true,
                    false, delegate(string newName)
                    {
                        return this.ReportVariables[newName] == null;
                    });

                // Overwrite always replaces, without asking the callback. Otherwise the callback
                // chooses, and New is used when there is no callback.
                ImportAction action = (overwrite ? ImportAction.Replace : ImportAction.New);

                info.NewObjectName = variable.UniqueName;

                if (!overwrite && manager.ImportCallback != null)
                    action = manager.ImportCallback.ImportingObject(info);

                if (action == ImportAction.Replace)
                {
                    if (currentVariables != null)
                        currentVariables.Remove(variable);

                    variable.Description = description;
                    if (!valueIgnored)
                    {
                        // Old values are cleared before the imported value is set, unless the
                        // import options mark this variable's value as ignored.
                        variable.ClearAllValues();
                        variable.Value = value;
                    }
                    variable.DefaultValue = defaultValue;
                    variable.IsPersistent = persistent;
                }
                else if (action == ImportAction.New)
				{
                    // Takes whatever NewObjectName holds after the callback. It starts as the
                    // existing variable's unique name.
                    name = info.NewObjectName;
					variable = null;
				}
                else if (action == ImportAction.Cancel)
					return true;
            }

			if ( variable == null )
            {
                // Reached for new names and renamed copies. It is also reached for a system
                // variable that does not exist yet, which is then added with null values.
                variable = this.ReportVariables.Add(name, defaultValue, value);
                variable.Description = description;
				variable.IsPersistent = persistent;
            }

			variable.Update();
			// Maps the variable's ID from the imported XML to the local variable's ID, so later
			// imports can rewrite references to it.
			manager.Updater.Add(new ContextObjectID(ContextObjectType.ReportVariable, ID), variable.ContextObject.ID);

			return true;
        }

        /// <summary>
        /// Creates the collection on first use. Later calls remove inherited objects first, so the
        /// following Clear removes every remaining object and raises Deleted for each. A definition
        /// context then loads the report's XML and throws InvalidOperationException if that fails.
        /// Inherited style objects are added last, for engine contexts as well.
        /// </summary>
        public void LoadContext(ContextObjectIDManager updater)
        {
            if (this.reportObjects == null)
            {
                this.reportObjects = new ReportObjects(this);
            }
            else
            {
                this.reportObjects.ClearInherited();
                this.reportObjects.Clear();
            }

            if (this.engineID == null)
            {
                if (!this.LoadXml(this.parent.XMLReportContext, updater))
                    throw new InvalidOperationException("XML definition of the report context deserialization failed.");
            }

            this.reportObjects.RefreshInherited();
        }

        private bool LoadXml(string xml, ContextObjectIDManager updater)
        {
            // Empty or missing XML means a context with no objects, and counts as success.
            if (xml == null || xml.Length == 0)
                return true;

            XmlLoader loader = new XmlLoader(xml, true);
            // XML without a ReportObjects element fails the load, which makes LoadContext throw.
            if (!loader.SelectElement("ReportObjects"))
                return false;

            if (!(this.ReportObjects as ReportObjects).LoadXml(loader, updater))
                return false;

            loader.UnselectElement();
            return true;
        }

        private string SaveXml()
        {
            // Writes the same shape that LoadXml reads and EmptyDefinition returns. Accessing
            // ReportObjects may load the context first.
            XmlBuilder builder = new XmlBuilder("ReportContext", 2);
            builder.BeginElement("ReportObjects");

            (this.ReportObjects as ReportObjects).SaveXml(builder);
            builder.EndElement();

            return builder.Result;
        }

	}
}
