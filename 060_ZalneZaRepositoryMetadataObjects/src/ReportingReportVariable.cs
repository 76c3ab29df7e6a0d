/*
 * Models a single report variable whose column values are read and written through GetValue and
 * SetValue, keyed by the ObjectType property descriptors. It owns a lazily created collection of
 * ReportingReportVariableVar children, filtered by this object's Id. The base-class hooks for
 * cleanup, invalidation, child notifications, bulk loading and updates forward to that collection
 * only after it exists. The parent is the ReportingReport named by IDReportingReport.
 * GetEfectiveValue defers to that report, and GetGlobalValue queries for the value that has no
 * role or authorization. CreateUserValue saves a value bound to the current user inside a
 * transaction and then asks the report to replace its user value.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
    using System.Collections.Generic;
    using ZalneZa.Common;
    using ZalneZa.Repository.Common.Metadata;
    using ZalneZa.Repository.Common.Metadata.Selection;
    using ZalneZa.Repository.Contracts.DataContracts;
    using ZalneZa.Repository.Contracts.DataContracts.Notifications;
    using ZalneZa.Repository.Metadata.Objects.Bulk;

    /// <summary>
    /// This class represents the model of object type 'ReportingReportVariable'.
    /// </summary>
    public class ReportingReportVariable: DataObjectBase
    {
        /// <summary>
        /// This constant specifies the type of this object.
        /// </summary>
        public static readonly Common.Metadata.Generated.ObjectDescriptorClasses.ReportingReportVariable ObjectType = ObjectDescriptors.ReportingReportVariable;

        /// <summary>
        /// Stays null until the ReportingReportVariableVars getter first runs, and Cleanup sets it
        /// back to null. Every hook below tests it for null so that a notification or update never
        /// creates the collection just to forward work to it.
        /// </summary>
        private ReportingReportVariableVars _collReportingReportVariableVars;

        /// <summary>
        /// The constructor for 'ReportingReportVariable'.
        ///</summary>
        protected internal ReportingReportVariable()
        {
        }

        /// <summary>
        /// Gets the name of this object.
        /// </summary>
        public override string IdentificationName
        {
            // The Name column doubles as the identification name, so the name and the
            // identification always read the same stored value.
            get { return this.GetValue<string>(ObjectType.Properties.Name); }
        }

        /// <summary>
        /// Gets the descriptor of this object type.
        /// </summary>
        public override Common.Metadata.ObjectDescriptor GetObjectType()
        {
            return ObjectType;
        }

        internal override int InitialCapacity { get { return 8; } }

        protected override bool MakeNameUnique { get { return true; } }


        internal override void Cleanup()
        {
            // Dropping the reference makes the next read of ReportingReportVariableVars build a
            // new collection through the factory, instead of reusing one that holds invalidated
            // data.
            _collReportingReportVariableVars = null;
            RawData.Invalidate();
        }

        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
            // Only a collection that is already loaded is invalidated, with all three arguments
            // passed through unchanged.
            if (_collReportingReportVariableVars != null)
                _collReportingReportVariableVars.Invalidate(recursive, keepPrivateData, invalidationType);
        }

        protected override void FreeChildUnchangedLazyProperties()
        {
            if (_collReportingReportVariableVars != null)
                _collReportingReportVariableVars.UnloadLazyProperties(true);
        }

        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
            // The child's type is unwrapped from the notification packet so it can be compared
            // with the var descriptor.
            ObjectDescriptor childObjectType = notification.ObjectTypePacket.Unwrap();

            // Inserts of any other child type, and inserts that arrive while the collection is not
            // loaded, are ignored.
            if ((_collReportingReportVariableVars != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportVariableVar)))
                _collReportingReportVariableVars.OnObjectAdded(notification);
        }

        internal override void OnChildObjectsInBulkAdded(ObjectDescriptor childObjectType)
        {
            // After a bulk insert the loaded collection is invalidated (non-recursively) as a
            // whole, rather than being told about each new row.
            if ((_collReportingReportVariableVars != null) && (childObjectType.Equals(ObjectDescriptors.ReportingReportVariableVar)))
                _collReportingReportVariableVars.Invalidate(false);
        }

        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            ObjectDescriptor childObjectType = dataObject.GetObjectType();

            // The add succeeds only for a var child, and only when the collection is already
            // loaded or initializeCollection is true. Because && short-circuits, the getter in the
            // third clause, which may create the collection, runs only after the first two tests
            // pass.
            if ((childObjectType.Equals(ObjectDescriptors.ReportingReportVariableVar)) &&
                ((_collReportingReportVariableVars != null) || (initializeCollection)) &&
                (ReportingReportVariableVars.Add(dataObject)))
                return true;

            return false;
        }

        internal override bool PerformUpdate(bool recursive, bool throwException, bool immediateCheckin)
        {
            // An object that is not valid is skipped, and true is returned so the caller carries
            // on.
            if (IsValid)
            {
                // Only new or checked-out objects have data to write. Otherwise the step goes
                // straight to the children.
                if (IsCheckedout || IsNew)
                {
                    if (!UpdateData(throwException, immediateCheckin))
                        return false;
                }

                // Children are saved only when recursive is set and the collection is loaded. The
                // first failure from this object or its children returns false.
                if ((recursive) && (_collReportingReportVariableVars != null) &&
                    (!_collReportingReportVariableVars.UpdateChilds(recursive, throwException, immediateCheckin)))
                    return false;
            }
            return true;
        }

        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            // A null parent is accepted as a match.
            if (parentObject == null)
                return true;

            // The parent Id is compared with IDReportingReport as read for the given user from the
            // raw data.
            if (parentObject.Id == RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport))
                return true;

            return false;
        }

        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            // Passes the current IDReportingReport to the base class so it can react to the new
            // parent.
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, ObjectType.Properties.IDReportingReport));
        }

        internal override void LoadDataFromBulk(Dictionary<ObjectDescriptor, BulkLoadData> bulkData)
        {
            // The child collection is touched only when the bulk data holds var rows. Reading the
            // property creates the collection if it does not exist yet.
            if (bulkData.ContainsKey(ReportingReportVariableVar.ObjectType))
                ReportingReportVariableVars.LoadDataFromBulk(bulkData);
        }

        //
        // Public members
        //

        /// <summary>
        /// Gets a column 'History'.
        /// </summary>
        public ReportingReportVariableHistories History
        {
            // Each read asks the factory for a new history collection bound to this object.
            get { return this.Repository.Factory.CreateReportingReportVariableHistories(this.Repository, this); }
        }

        public ObjectId IDReportingReport
        {
            get { return GetValue<ObjectId>(ObjectType.Properties.IDReportingReport); }
            set
            {
                // The order matters: the value is validated, then stored, and only then does the
                // parent change notification read the stored Id.
                ValidatePropertyValue(ObjectType.Properties.IDReportingReport, value, "IDReportingReport");
                SetValue(ObjectType.Properties.IDReportingReport, value);
                OnObjectParentChanged(CurrentUser);
            }
        }

        public ReportingReport ReportingReport
        {
            get
            {
                // The report is resolved from the stored Id on every read and is not cached here.
                return ReportingReports.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDReportingReport), true);
            }
        }

        public string Name
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Name);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Name, value, "Name");
                SetValue(ObjectType.Properties.Name, value);
            }
        }

        public string Description
        {
            get
            {
                return GetValue<string>(ObjectType.Properties.Description);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Description, value, "Description");
                SetValue(ObjectType.Properties.Description, value);
            }
        }

        public int Persistency
        {
            get
            {
                return GetValue<int>(ObjectType.Properties.Persistency);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.Persistency, value, "Persistency");
                SetValue(ObjectType.Properties.Persistency, value);
            }
        }

        public ObjectId ProjectContentID
        {
            get
            {
                return GetValue<ObjectId>(ObjectType.Properties.IDProjectContent);
            }
            internal set
            {
                SetValue(ObjectType.Properties.IDProjectContent, value);
            }
        }

        public ProjectContent ProjectContent
        {
            get
            {
                return ProjectContents.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ObjectType.Properties.IDProjectContent), true);
            }
            set
            {
                this.ValidateObjectPropertyValue(ObjectType.Properties.IDProjectContent, value, "ProjectContent");
                // Assigning null clears the stored content reference.
                var id = (value != null) ? value.Id : null;
                this.SetValue(ObjectType.Properties.IDProjectContent, id);
            }
        }

        public ProjectContentState ProjectContentState
        {
            get
            {
                // The state is stored as an int and cast back to the enum on each read.
                return (ProjectContentState)GetValue<int>(ObjectType.Properties.ProjectContentState);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.ProjectContentState, (int)value, "ProjectContentState");
                SetValue(ObjectType.Properties.ProjectContentState, (int)value);
            }
        }

        public bool IsProjectContentProtected
        {
            get
            {
                return GetValue<bool>(ObjectType.Properties.IsProjectContentProtected);
            }
            set
            {
                ValidatePropertyValue(ObjectType.Properties.IsProjectContentProtected, value, "IsProjectContentProtected");
                SetValue(ObjectType.Properties.IsProjectContentProtected, value);
            }
        }
        //
        // Child collections
        //
        public ReportingReportVariableVars ReportingReportVariableVars
        {
            get
            {
                // The list is built once, on first read. When this object has no Id yet, the
                // factory is not called and null is returned. Otherwise the list copies the
                // partial-load flag and is initialized to filter IDReportingReportVariable by this
                // Id as an upper-case string.
                return EnsureInitialized(ref _collReportingReportVariableVars, () =>
                {
                    ReportingReportVariableVars list = null;

                    if (this.Id != null)
                    {
                        list = this.Repository.Factory.CreateReportingReportVariableVars(this, false);
                        list.IsPartiallyLoaded = this.IsPartiallyLoaded;
                        list.Init(ReportingReportVariableVar.ObjectType.Properties.IDReportingReportVariable, this.Id.ToString().ToUpper());
                    }

                    return list;
                });
            }
        }

        /// <summary>
        /// Returns the var whose parent is this variable and whose role or authorization is
        /// ObjectId.Empty or null, the same condition ReportingReportVariableVar.IsDefault tests.
        /// An object without an Id gives null. The collection is created without a parent, so only
        /// the filter limits it.
        /// </summary>
        public ReportingReportVariableVar GetGlobalValue()
        {
            if (ObjectId.IsNullOrEmpty(this.Id))
                return null;

            ReportingReportVariableVars collection = Repository.Factory.CreateReportingReportVariableVars(null, true);

            if (collection != null)
            {
                var where = new SelectionFilter(ObjectDescriptors.ReportingReportVariableVar.Properties.IDReportingReportVariable, CompareLogic.Equal, this.Id)
                    .And(new SelectionFilter(ObjectDescriptors.ReportingReportVariableVar.Properties.IDRoleOrAuthorization, CompareLogic.Equal, ObjectId.Empty)
                        .Or(ObjectDescriptors.ReportingReportVariableVar.Properties.IDRoleOrAuthorization, NullCompareLogic.IsNull));

                collection.Init(where);
                return collection.GetOnlyOne();
            }

            return null;
        }

        /// <summary>
        /// Yields the Content of the effective var, or null when there is no Id or no effective
        /// var.
        /// </summary>
        public string GetEfectiveContent()
        {
            if (ObjectId.IsNullOrEmpty(this.Id))
                return null;

            var variable = this.GetEfectiveValue();
            if (variable == null)
                return null;

            return variable.Content;
        }

        /// <summary>
        /// The choice between global and user values is left to the parent report. Null is returned
        /// when the report is missing or no longer valid.
        /// </summary>
        public ReportingReportVariableVar GetEfectiveValue()
        {
            if (ObjectId.IsNullOrEmpty(this.Id))
                return null;

            var report = this.ReportingReport;
            if (report == null || !report.IsValid)
                return null;

            return report.GetEffectiveVariableValue(this);
        }

        /// <summary>
        /// A new var is added and bound to the current user, then saved inside a transaction. If
        /// saving raises MemberAlreadyExistsException, the user's existing var is selected and
        /// updated instead. If none is found, variable becomes null and null is returned. Any other
        /// exception leaves the using block before Commit.
        /// </summary>
        public ReportingReportVariableVar CreateUserValue(string content, bool checkin = false)
        {
            var collection = Repository.Factory.CreateReportingReportVariableVars(this, true);
            if (collection == null)
                return null;

            var variable = collection.Add();

            // The AuthorizationObject setter keeps the user's Id only when both objects share this
            // Repository. Otherwise it stores null.
            variable.AuthorizationObject = Metadata.User;

            using (var transaction = Metadata.BeginTransaction())
            {
                try
                {
                    this.UpdateUserVariableValue(variable, content, checkin);
                }
                catch (ZalneZa.Repository.Metadata.Exceptions.MemberAlreadyExistsException)
                {
                    variable = this.SelectVariableValue();
                    if (variable != null)
                    {
                        this.UpdateUserVariableValue(variable, content, checkin);
                    }
                }

                transaction.Commit();
            }

            return variable;
        }

        /// <summary>
        /// Looks up the var that belongs to this variable and to the current user, comparing both
        /// Ids as upper-case strings.
        /// </summary>
        private ReportingReportVariableVar SelectVariableValue()
        {
            var collection = Repository.Factory.CreateReportingReportVariableVars(this, false);

            // Pridanie selection condition.
            collection.Init(ReportingReportVariableVar.ObjectType.Properties.IDReportingReportVariable, this.Id.ToString().ToUpper(),
                            ReportingReportVariableVar.ObjectType.Properties.IDRoleOrAuthorization, this.Metadata.User.Id.ToString().ToUpper());

            return collection.GetOnlyOne();
        }

        private void UpdateUserVariableValue(ReportingReportVariableVar value, string content, bool checkin)
        {
            // A var already saved must be checked out before its Content can change. A new one is
            // written directly.
            if (!value.IsNew)
                value.Checkout(true);

            value.Content = content;

            // With checkin the change is checked in. Otherwise it is only updated, and the var
            // stays checked out.
            if (checkin)
                value.Checkin(true);
            else
                value.Update(true);

            // The report is told only after the value has been written, so it receives the saved
            // var.
            this.ReportingReport.ReplaceUserVariableValue(this, value);
        }

        internal override Metadata.ContentPackages.ContentObjectSetting ContentSetting
        {
            // A new settings object is built on every read from the three content-package
            // properties.
            get { return new Metadata.ContentPackages.ContentObjectSetting(this.ProjectContent, this.ProjectContentState, this.IsProjectContentProtected); }
        }

        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            // Defaults are an empty name, zero persistency, state 0 and not protected.
            // IDReportingReport and Description get no default here.
            data[ObjectType.Properties.Name.Index] = string.Empty;
            data[ObjectType.Properties.Persistency.Index] = 0;
            data[ObjectType.Properties.ProjectContentState.Index] = 0;
            data[ObjectType.Properties.IsProjectContentProtected.Index] = false;
        }
    }
}
