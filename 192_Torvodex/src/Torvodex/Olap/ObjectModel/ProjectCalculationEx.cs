/*
 * Wraps a stored project calculation as a repository object whose settings live in a
 * CalculationModel, built from the stored XML on first use and written back through Save. Property
 * setters check the object out and change only the model. Update copies the model into XML and
 * OwnerID, saves through DWCoreObjectUpdater, and runs the create statement again on the OLAP
 * database when a model was loaded. Drop and Create run the model's statements only when the
 * object is neither new nor deleted, the data source is connected, and its cube, dimension and
 * hierarchy still resolve; they then register the member and touch the hierarchy's calculation
 * timestamp. Refresh clears the cached model so the next read parses the stored XML again.
 */
using System;
using AlnoLix.ObjectModel;
using AlnoLix.ServerAPI;
using AlnoLix.Tree;

using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Inherited dummy class that exposes certain protected members of its parent
    /// </summary>
    internal sealed class ProjectCalculationEx : ProjectCalculation, ICalculation, INamedRepositoryObject,
        IRepositoryObject, IRepositoryObjectServiceProvider, INamedObject, ICheckable
    {
        /// <summary>
        /// Cached definition; null until CalculationModel is first read and again after Refresh.
        /// Definition, Copy and UpdateInternal test it to decide whether model edits may be waiting
        /// to be saved.
        /// </summary>
        private CalculationModel _calculationModel;

        public ProjectCalculationEx(DataCollectionBase Parent) : base(Parent, false) { }   // non-simulated mode!

        #region Public Properties

        public string UniqueName
        {
            get { return Name; }
            set
            {
                // Case-insensitive compare, so renaming 'Sales' to 'SALES' does nothing, with no
                // checkout and no drop.
                if (String.Compare(Name, value, true) != 0)
                {
                    string newName = value;
                    MaxValues.EnsureStringMaxLength(ref newName,
                        50, null);
                    CheckOut();
                    // Drop runs while Name still holds the old value, because it builds the
                    // registered member key from base.Name. The new name is used once Update calls
                    // Create.
                    Drop();
                    Name = newName;
                    if (_calculationModel != null)
                    {
                        // Only a model that is already loaded is notified; otherwise the next
                        // CalculationModel read builds one from XML.
                        _calculationModel.OnChange();
                    }
                }
            }
        }

        public string DisplayName
        {
            get { return UniqueName; }
        }

        public string Description
        {
            get { return base.Description; }
            set
            {
                string newValue = value;
                MaxValues.EnsureStringMaxLength(ref newValue,
                    200, null);
                // Unlike UniqueName, this checks out even when the value is unchanged.
                CheckOut();
                base.Description = newValue;
            }
        }

        public ObjectPermissionAccess Permission
        {
            get
            {
                // Permissions come from the parent project, not from the calculation itself.
                return DWCoreObjectUpdater.GetChildPermissions(base.Project);
            }
        }

        public CheckStatus CheckStatus
        {
            get { return DWCoreObjectUpdater.GetCheckStatus(this); }
        }

        public string CheckedOutBy
        {
            get { return DWCoreObjectUpdater.GetCheckOutBy(this); }
        }

        public bool HasNewParent { get { return false; } }

        public bool IsDeleted
        {
            get { return DWCoreObjectUpdater.IsDeleted(this); }
        }

        public bool IsNew
        {
            get { return DWCoreObjectUpdater.IsNew(this, false); }
        }

        /// <summary>
        /// Checks whether the ProjectDataSource is physically available for olap usage.
        /// </summary>
        public bool IsAccessible
        {
            get
            {
                // A disconnected source returns false without touching Hierarchy, which would look
                // up the cube collection.
                if (!ParentAlias.Connected) return false;

                bool accessible = false;
                IHierarchy hierarchy = null;
                // Hierarchy throws InvalidOperationException when the cube, dimension or hierarchy
                // named by the model is missing; that case becomes false. Other exceptions still
                // propagate.
                try { hierarchy = Hierarchy; }
                catch (InvalidOperationException) { /* Do nothing */ }
                accessible = hierarchy != null;
                return accessible;
            }
        }

        /// <summary>
        /// Gets the definition (read-only).
        /// </summary>
        public string Definition
        {
            get
            {
                // A loaded model may hold edits not yet passed to Update, so it is serialized;
                // otherwise the stored XML is returned as is.
                if (_calculationModel != null)
                {
                    return _calculationModel.Save();
                }
                return base.XML;
            }
        }

        /// <summary>
        /// Gets the hierarchy of this calculation.
        /// </summary>
        public IHierarchy Hierarchy
        {
            get
            {
                // Reading CalculationModel loads it from XML if needed, so this getter also fills
                // the cache.
                CalculationModel model = CalculationModel;
                ICube cube = ParentAlias.Cubes[model.Cube];
                if (cube == null)
                {
                    throw new InvalidOperationException("Cube '" + model.Cube + "' not found.");
                }
                IDimension dimension = cube.Dimensions[model.Dimension];
                if (dimension == null)
                {
                    // Names are looked up among dimensions first, then measures, so a calculation
                    // on the measures resolves through the same path.
                    dimension = cube.Measures[model.Dimension];
                }
                if (dimension == null)
                {
                    throw new InvalidOperationException("Dimension '" + model.Dimension + "' not found.");
                }
                IHierarchy hierarchy = dimension.Hierarchies[model.Hierarchy];
                if (hierarchy == null)
                {
                    throw new InvalidOperationException("Hierarchy '" + model.Hierarchy + "' not found.");
                }
                return hierarchy;
            }
            set
            {
                if (value == null)
                {
                    throw new ArgumentNullException(
                        "Calculation: Hierarchy cannot be set to null.");
                }

                // The old member is dropped while the model still names the old hierarchy; Update
                // creates it again on the new one.
                CheckOut();
                Drop();
                // The cube, dimension and hierarchy parts go into the model and the whole path
                // string goes into OwnerID. Nothing is created on the server here; the member
                // appears again only when Update runs.
                HierarchyUniquePath path = (value as Hierarchy).HierarchyUniquePath;
                CalculationModel model = CalculationModel;
                model.Cube = path.CubeUniqueName;
                model.Dimension = path.DimensionUniqueName;
                model.Hierarchy = path.HierarchyUniqueName;
                OwnerID = path.ToString();
            }
        }

        /// <summary>
        /// Gets or sets the name of the member under which this calculation is registered.
        /// </summary>
        public string ParentMember
        {
            get { return CalculationModel.ParentMember; }
            // This setter and those below change only the model; the change reaches the stored XML
            // and the server on Update.
            set { CheckOut(); CalculationModel.ParentMember = value; }
        }

        /// <summary>
        /// Gets or sets the expression used in this calcualtion.
        /// </summary>
        public string Expression
        {
            get { return CalculationModel.Expression; }
            set { CheckOut(); CalculationModel.Expression = value; }
        }

        /// <summary>
        /// Gets or sets the solve order of this calculation.
        /// </summary>
        public int SolveOrder
        {
            get { return CalculationModel.SolveOrder; }
            set { CheckOut(); CalculationModel.SolveOrder = value; }
        }

        /// <summary>
        /// Gets or sets the format mask of this calculation.
        /// </summary>
        public string Format
        {
            get { return CalculationModel.Format; }
            set { CheckOut(); CalculationModel.Format = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether this calculation is visible in the cube browsers
        /// </summary>
        public bool Visible
        {
            get { return CalculationModel.Visible; }
            set { CheckOut(); CalculationModel.Visible = value; }
        }

        /// <summary>
        /// Order in MDX statement, that execute Alter Cube Command. Uses for ordering dependent
        /// calculations.
        /// </summary>
        public int CreationOrder
        {
            get { return CalculationModel.CreationOrder; }
            set { CheckOut(); CalculationModel.CreationOrder = value; }
        }

        public string MDXStatement
        {
            // The same statement that Create runs.
            get { return CalculationModel.CreateStatement; }
        }
        public string CubeName
        {
            get { return CalculationModel.Cube; }
        }
        public string DimensionName
        {
            get { return CalculationModel.Dimension; }
        }
        public string HierarchyName
        {
            get { return CalculationModel.Hierarchy; }
        }

        public bool Refresh()
        {
            // Clearing the cache first makes later reads rebuild the model from XML after the base
            // refresh, so model edits not yet passed to Update are discarded.
            _calculationModel = null;
            Refresh(true);
            if (_refreshed != null)
                _refreshed(this, EventArgs.Empty);
            return true;
        }
        public bool Update()
        {
            // Passes true so the current server member is dropped before the definition is saved
            // and created again; Overwrite passes false.
            bool result = UpdateInternal(true);
            if (_updated != null) _updated(this, EventArgs.Empty);
            return result;
        }
        public bool Delete()
        {
            try
            {
                // A false result from Drop (new, deleted, disconnected or invalid definition) does
                // not stop the delete. Only an exception does, and then Deleted is not raised and
                // false is returned.
                Drop();
                DWCoreObjectUpdater.Delete(this, new string[] { ProjectCalculation.ObjectName() });
            }
            catch { return false; }
            if (_deleted != null) _deleted(this, EventArgs.Empty);
            return true;
        }

        public bool CanCheckOut(CheckOutFlag flag)
        {
            // Only exclusive checkouts are allowed; shared read or write flags always return
            // false.
            if (flag == CheckOutFlag.SharedRead
                || flag == CheckOutFlag.SharedWrite)
                return false;
            return !base.IsCheckedOutByOtherPerson;
        }

        public bool CheckOut()
        {
            DWCoreObjectUpdater.CheckOut(this);
            return true;
        }

        public bool CheckIn()
        {
            return CheckIn(null);
        }

        public bool CheckIn(string comment)
        {
            DWCoreObjectUpdater.CheckIn(this);
            return true;
        }

        public bool UndoCheckOut()
        {
            DWCoreObjectUpdater.UndoCheckOut(this);
            return true;
        }

        public void Copy(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            builder.BeginElement("Calculation");
            builder.AddElement("ID", ID);
            builder.AddElement("Name", UniqueName);
            builder.AddElement("Description", Description);
            string xml;
            // Same choice as Definition: pending model edits win over the stored XML.
            if (_calculationModel != null)
            {
                xml = _calculationModel.Save();
            }
            else
            {
                xml = base.XML;
            }
            builder.AddXmlFragment("Definition", xml);
            builder.EndElement();
        }

        public void Overwrite(QuateTo.Tools.Xml.XmlLoader loader)
        {
            // Input whose current node is not named Calculation is skipped without error.
            if (loader.NodeName.CompareTo("Calculation") == 0)
            {
                string value;
                loader.ReadElement("Name", out value);
                // Assigning through UniqueName and Description applies their length limits and
                // checkout; a changed name also drops the server member under its old name.
                UniqueName = value;
                loader.ReadElement("Description", out value);
                Description = value;
                loader.GetXmlFragment("Definition", out value);
                // Reading CalculationModel first builds it from the current XML, then the incoming
                // definition is loaded into it. The model is therefore loaded when UpdateInternal
                // runs, so the member is created again.
                CalculationModel.Load(value, false);
                // Passes false so UpdateInternal skips its own Drop.
                UpdateInternal(false);
            }
        }

        #endregion // Public Properties


        internal bool Drop()
        {
            // These cases return false without error: new or deleted objects have nothing on the
            // server, and a disconnected source cannot run the statement.
            if (IsDeleted || IsNew || !ParentAlias.Connected)
                return false;
            if (!IsDefinitionValid)
            {
                // cannot execute drop because parent structure does not exist
                return false;
            }

            EltaNor.DatabaseObjectModel.Olap.IOlapDatabase db = ParentAlias.Database
                as EltaNor.DatabaseObjectModel.Olap.IOlapDatabase;
            // Resolved before the drop because the registration key below is built from its unique
            // name; the IsDefinitionValid check above means this call finds every part.
            IHierarchy hierarchy = Hierarchy;
            CalculationModel model = CalculationModel;
            bool result = db.ExecuteQueryNoResult(model.DropStatement);
            if (result)
            {
                // Key is '[' + hierarchy unique name + '].[' + name + ']'. For hierarchy H and
                // name Margin this gives '[H].[Margin]', registered in the model's cube with true
                // for a drop. Create registers the same key with false.
                db.RegisterCalculatedMember("[" + hierarchy.UniqueName + "].[" +
                    base.Name + "]", model.Cube, true);
                hierarchy.ModifyCalculationsTimeStamp();
            }
            return result;
        }


        internal bool Create()
        {
            bool result = false;
            // Unlike Drop, every exception here is caught and logged to the alias's MessageStack
            // with the calculation name, so callers only see false.
            try
            {
                if (IsDeleted || IsNew || !ParentAlias.Connected)
                    return false;
                if (!IsDefinitionValid)
                {
                    // log & cannot execute create because parent structure does not exist
                    ParentAlias.Parent.MessageStack.Add(String.Format(
                        "Definition of calculation '{0}' is invalid. Parent cube, dimension or hierarchy does not exist.",
                        Name));
                    return false;
                }

                EltaNor.DatabaseObjectModel.Olap.IOlapDatabase db = ParentAlias.Database
                    as EltaNor.DatabaseObjectModel.Olap.IOlapDatabase;
                IHierarchy hierarchy = Hierarchy;
                CalculationModel model = CalculationModel;
                // The member is registered and the timestamp changed only when the statement
                // reports success.
                result = db.ExecuteQueryNoResult(model.CreateStatement);
                if (result)
                {
                    db.RegisterCalculatedMember("[" + hierarchy.UniqueName + "].[" +
                        base.Name + "]", model.Cube, false);
                    hierarchy.ModifyCalculationsTimeStamp();
                }
            }
            catch (Exception ex)
            {
                ParentAlias.Parent.MessageStack.Add(String.Format(
                    "Failed to created calculation '{0}': {1}", Name, ex.Message));
            }
            return result;
        }


        internal bool UpdateInternal(bool drop)
        {
            bool wasActive = false;
            // Without a loaded model there are no pending edits, so the stored XML is saved as is
            // and nothing is dropped or created.
            if (_calculationModel != null)
            {
                wasActive = true;
                // The drop happens before the new XML and OwnerID are stored and before
                // DWCoreObjectUpdater.Update saves them.
                if (drop) Drop();
                CheckOut();
                // synchronize with data object
                HierarchyUniquePath path = new HierarchyUniquePath(ParentAlias.UniqueName,
                    _calculationModel.Cube, _calculationModel.Dimension, _calculationModel.Hierarchy);
                base.XML = _calculationModel.Save();
                base.OwnerID = path.ToString();
            }
            DWCoreObjectUpdater.Update(this);
            // Creates the member again from the saved definition; the return value is true
            // whatever Create reports.
            if (wasActive) Create();
            return true;
        }


        internal void UpdateOwnerId(string oldName, IDatabaseAlias alias)
        {
            // Only OwnerIDs that start with the old alias name followed by '-' (ignoring case) are
            // rewritten. For oldName 'Sales', 'sales-…' matches but 'SalesX-…' does not.
            if (!OwnerID.StartsWith(oldName + "-", StringComparison.CurrentCultureIgnoreCase))
                return;  // i.e. CubeId does not contain Old or New ProjectData source name
            CalculationModel model = CalculationModel;
            HierarchyUniquePath path = new HierarchyUniquePath(alias.UniqueName,
                model.Cube, model.Dimension, model.Hierarchy);
            CheckOut();
            OwnerID = path.ToString();
            // The CalculationModel read above loaded the model, so Update drops the member and
            // creates it again.
            Update();
        }


        internal string ParentPath
        {
            get
            {
                // For cube C, dimension D and hierarchy H this yields 'C/D/H'.
                return string.Format("{0}/{1}/{2}", CubeName, DimensionName, HierarchyName);
            }
        }


        internal bool IsDefinitionValid
        {
            get
            {
                // Same lookups as the Hierarchy getter, but it returns false instead of throwing,
                // so Drop and Create can test the definition before resolving it.
                CalculationModel model = CalculationModel;
                if (model == null) return false;
                ICube cube = ParentAlias.Cubes[model.Cube];
                if (cube == null) return false;
                IDimension dimension = cube.Dimensions[model.Dimension]
                    ?? cube.Measures[model.Dimension];
                if (dimension == null) return false;
                IHierarchy hierarchy = dimension.Hierarchies[model.Hierarchy];
                if (hierarchy == null) return false;
                return true;
            }
        }


        /// <summary>
        /// For faster access than with ProjectAlias
        /// </summary>
        private DatabaseAlias ParentAlias
        {
            get
            {
                return ProjectAlias.ProjectDataSource as DatabaseAlias;
            }
        }


        private CalculationModel CalculationModel
        {
            get
            {
                // First read creates a model bound to this object and loads it from XML when XML
                // is non-empty; null or empty XML leaves a new model with its defaults. Refresh
                // clears the cache.
                if (_calculationModel != null) return _calculationModel;
                _calculationModel = new CalculationModel(this);
                if (!String.IsNullOrEmpty(XML))
                    _calculationModel.Load(XML, true);
                return _calculationModel;
            }
        }


        #region Event Handlers

        /// <summary>
        /// Backing delegates for the events below, raised after Refresh, after Update and after a
        /// Delete that did not throw.
        /// </summary>
        private EventHandler<EventArgs>
            _refreshed, _updated, _deleted;

        public event EventHandler<EventArgs> Refreshed 
        {
            add { _refreshed += value; }
            remove { _refreshed -= value; }
        }
        public event EventHandler<EventArgs> Updated
        {
            add { _updated += value; }
            remove { _updated -= value; }
        }
        public event EventHandler<EventArgs> Deleted
        {
            add { _deleted += value; }
            remove { _deleted -= value; }
        }

        #endregion


        #region Common Overrides

        public override int GetHashCode()
        {
            // Hash comes from ID alone. For hashed collections to stay consistent, objects that
            // DWCoreObjectUpdater.Equals treats as equal need the same ID.
            return this.ID.GetHashCode();
        }

        public override bool Equals(Object obj)
        {
            return DWCoreObjectUpdater.Equals(this, obj);
        }

        public override String ToString()
        {
            return UniqueName;
        }

        #endregion


        #region IRepositoryObjectServiceProvider Members

        public T Service<T>() where T : class
        {
            // Services are looked up for the ProjectCalculation type rather than for this
            // subclass.
            return DWCoreObjectUpdater.StandardServices<T>(this, typeof(ProjectCalculation));
        }

        #endregion


        #region IRepositoryObject Members

        Guid IRepositoryObject.ID
        {
            get { return base.ID; }
        }

        #endregion
    }
}
