/*
 * Holds one activity-log record that belongs to an application planning object, exposing fourteen
 * typed values through GetValue and SetValue keyed by static PropertyDescriptor fields. Every
 * public setter first runs ValidatePropertyValue against the field's descriptor and only then
 * stores the value, so a rejected value never reaches the data. IDApplicationPlanning is the
 * parent link: ObjectType names its descriptor, IsMyParent compares against it, and its setter
 * calls OnObjectParentChanged so ApplyParentChanges receives the new id. The record owns no child
 * collections, so the child and collection hooks inherited from DataObjectBase are empty or refuse
 * work. InitializeDefaultValues stamps the time, action and result of a new record.
 */
using System;
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;

namespace ZalneZa.Repository.Metadata.Objects
{
    public class ApplicationPlanningActivityLog : DataObjectBase
    {
        /// <summary>
        /// internal constructor
        /// </summary>
        protected internal ApplicationPlanningActivityLog()
            : base()
        {
        }

        /// <summary>
        /// Returns the shared static descriptor, so every instance reports the same type, with
        /// IDApplicationPlanningProperty as its parent link.
        /// </summary>
        internal override ObjectDescriptor ObjectTypeDescriptor
        {
            get
            {
                return ApplicationPlanningActivityLog.ObjectType;
            }
        }

        /// <summary>
        /// Returns the static AllDescriptors array of fourteen entries; every caller gets the same
        /// array instance, so changing it would affect all log records.
        /// </summary>
        internal override PropertyDescriptor[] PropertyDescriptors
        {
            get
            {
                return ApplicationPlanningActivityLog.AllDescriptors;
            }
        }

        internal override int InitialCapacity
        {
            get
            {
                return 15;
            }
        }

        /// <summary>
        /// Drops the cached raw values; the record has no children, so invalidating RawData is the
        /// whole cleanup.
        /// </summary>
        internal override void Cleanup()
        {
            RawData.Invalidate();
        }

        /// <summary>
        /// Left empty because this record holds no collections, so there is nothing to invalidate
        /// whatever flags are passed in.
        /// </summary>
        internal override void InvalidateCollections(bool recursive, bool keepPrivateData, InvalidationType invalidationType)
        {
        }

        /// <summary>
        /// No lazy child properties exist on this record, so there is nothing to free.
        /// </summary>
        protected override void FreeChildUnchangedLazyProperties()
        {
        }

        /// <devdoc>
        /// By default do nothing. Override this method in your subclasses to
        /// perform specific logic. Called whenever new chidl object is being added to the object.
        /// Calling that method in response to ObjectInserted notification from the server.
        /// </devdoc>
        internal override void OnChildObjectAdded(ObjectInsertedNotification notification)
        {
        }

        /// <summary>
        /// Always returns false, so no object is ever accepted as a child of a log record, and
        /// initializeCollection is ignored.
        /// </summary>
        internal override bool AddChildObject(DataObjectBase dataObject, bool initializeCollection)
        {
            return false;
        }

        /// <summary>
        /// Saves only this record, since it has no child collections, so recursive is ignored. An
        /// invalid record, or a valid one that is neither checked out nor new, is skipped and still
        /// reports true; false comes back only when Update fails, and throwException is passed
        /// through so Update decides whether to throw instead.
        /// </summary>
        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            if (IsValid)
            {
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                    {
                        return false;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// A null parent always matches. Otherwise the parent's Id is compared with
        /// IDApplicationPlanning read from RawData for the given user, so the answer can depend on
        /// the user asked; a parent with Id X matches only when that user's stored
        /// IDApplicationPlanning is X.
        /// </summary>
        internal override bool IsMyParent(UserDescriptor user, DataObjectBase parentObject)
        {
            if (parentObject == null)
            {
                return true;
            }

            if (parentObject.Id == RawData.GetValue<ObjectId>(user, IDApplicationPlanningProperty))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads the parent id for the given user straight from RawData and hands it to
        /// ApplyParentChanges, so it must run after the new id has been stored.
        /// </summary>
        internal override void OnObjectParentChanged(UserDescriptor user)
        {
            ApplyParentChanges(RawData.GetValue<ObjectId>(user, IDApplicationPlanningProperty));
        }

        public ObjectId IDProject
        {
            get
            {
                return GetValue<ObjectId>(ApplicationPlanningActivityLog.IDProjectProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.IDProjectProperty, value, "IDProject");
                SetValue<ObjectId>(ApplicationPlanningActivityLog.IDProjectProperty, value);
            }
        }

        public static readonly PropertyDescriptor IDProjectProperty = new PropertyDescriptor("IDProject", 1, true, 0);

        public ObjectId IDApplicationPlanning
        {
            get
            {
                return GetValue<ObjectId>(ApplicationPlanningActivityLog.IDApplicationPlanningProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.IDApplicationPlanningProperty, value, "IDApplicationPlanning");
                SetValue<ObjectId>(ApplicationPlanningActivityLog.IDApplicationPlanningProperty, value);
                // Runs after SetValue because OnObjectParentChanged reads the id back from RawData
                // instead of taking value as an argument; it passes CurrentUser, so the change is
                // applied for the user working with this object.
                OnObjectParentChanged(CurrentUser);
            }
        }

        public static readonly PropertyDescriptor IDApplicationPlanningProperty = new PropertyDescriptor("IDApplicationPlanning", 2, false, 0);

        /// <summary>
        /// Has no setter; the parent is changed through IDApplicationPlanning. Each read looks the
        /// object up again through ApplicationPlannings.GetOrSelect with type checking on, so
        /// nothing is kept on this record.
        /// </summary>
        public ApplicationPlanning ApplicationPlanning
        {
            get
            {
                return ApplicationPlannings.GetOrSelect(this.Repository, this.GetValue<ObjectId>(ApplicationPlanningActivityLog.IDApplicationPlanningProperty), true);
            }
        }

        public ObjectId UserID
        {
            get
            {
                return GetValue<ObjectId>(ApplicationPlanningActivityLog.UserIDProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.UserIDProperty, value, "UserID");
                SetValue<ObjectId>(ApplicationPlanningActivityLog.UserIDProperty, value);
            }
        }

        public static readonly PropertyDescriptor UserIDProperty = new PropertyDescriptor("UserID", 3, false, 0);

        /// <summary>
        /// A new record starts with the local time taken when InitializeDefaultValues runs;
        /// DateTime.Now is local time, not UTC.
        /// </summary>
        public DateTime Time
        {
            get
            {
                return GetValue<DateTime>(ApplicationPlanningActivityLog.TimeProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.TimeProperty, value, "Time");
                SetValue<DateTime>(ApplicationPlanningActivityLog.TimeProperty, value);
            }
        }

        public static readonly PropertyDescriptor TimeProperty = new PropertyDescriptor("Time", 4, false, 0);

        /// <summary>
        /// Plain integer code with no meaning attached in this class; a new record starts at 0.
        /// </summary>
        public int Action
        {
            get
            {
                return GetValue<int>(ApplicationPlanningActivityLog.ActionProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.ActionProperty, value, "Action");
                SetValue<int>(ApplicationPlanningActivityLog.ActionProperty, value);
            }
        }

        public static readonly PropertyDescriptor ActionProperty = new PropertyDescriptor("Action", 5, false, 0);

        /// <summary>
        /// Also starts at 0 on a new record; no meaning is attached to the value here.
        /// </summary>
        public int ResultValue
        {
            get
            {
                return GetValue<int>(ApplicationPlanningActivityLog.ResultValueProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.ResultValueProperty, value, "ResultValue");
                SetValue<int>(ApplicationPlanningActivityLog.ResultValueProperty, value);
            }
        }

        public static readonly PropertyDescriptor ResultValueProperty = new PropertyDescriptor("ResultValue", 6, false, 0);

        public ObjectId Reference
        {
            get
            {
                return GetValue<ObjectId>(ApplicationPlanningActivityLog.ReferenceProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.ReferenceProperty, value, "Reference");
                SetValue<ObjectId>(ApplicationPlanningActivityLog.ReferenceProperty, value);
            }
        }

        public static readonly PropertyDescriptor ReferenceProperty = new PropertyDescriptor("Reference", 7, true, 0);

        public string Year
        {
            get
            {
                return GetValue<string>(ApplicationPlanningActivityLog.YearProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.YearProperty, value, "Year");
                SetValue<string>(ApplicationPlanningActivityLog.YearProperty, value);
            }
        }

        public static readonly PropertyDescriptor YearProperty = new PropertyDescriptor("Year", 8, true, 72);

        public string Period
        {
            get
            {
                return GetValue<string>(ApplicationPlanningActivityLog.PeriodProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.PeriodProperty, value, "Period");
                SetValue<string>(ApplicationPlanningActivityLog.PeriodProperty, value);
            }
        }

        public static readonly PropertyDescriptor PeriodProperty = new PropertyDescriptor("Period", 9, true, 72);

        public string Scenario
        {
            get
            {
                return GetValue<string>(ApplicationPlanningActivityLog.ScenarioProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.ScenarioProperty, value, "Scenario");
                SetValue<string>(ApplicationPlanningActivityLog.ScenarioProperty, value);
            }
        }

        public static readonly PropertyDescriptor ScenarioProperty = new PropertyDescriptor("Scenario", 10, true, 72);

        public string Company
        {
            get
            {
                return GetValue<string>(ApplicationPlanningActivityLog.CompanyProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.CompanyProperty, value, "Company");
                SetValue<string>(ApplicationPlanningActivityLog.CompanyProperty, value);
            }
        }

        public static readonly PropertyDescriptor CompanyProperty = new PropertyDescriptor("Company", 11, true, 72);

        public string ExtendedInfo
        {
            get
            {
                return GetValue<string>(ApplicationPlanningActivityLog.ExtendedInfoProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.ExtendedInfoProperty, value, "ExtendedInfo");
                SetValue<string>(ApplicationPlanningActivityLog.ExtendedInfoProperty, value);
            }
        }

        public static readonly PropertyDescriptor ExtendedInfoProperty = new PropertyDescriptor("ExtendedInfo", 12, true, 1073741823);

        public string Computer
        {
            get
            {
                return GetValue<string>(ApplicationPlanningActivityLog.ComputerProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.ComputerProperty, value, "Computer");
                SetValue<string>(ApplicationPlanningActivityLog.ComputerProperty, value);
            }
        }

        public static readonly PropertyDescriptor ComputerProperty = new PropertyDescriptor("Computer", 13, true, 255);

        /// <summary>
        /// Stores whatever string passes descriptor validation; no address format is checked in
        /// this class.
        /// </summary>
        public string IPAdress
        {
            get
            {
                return GetValue<string>(ApplicationPlanningActivityLog.IPAdressProperty);
            }
            set
            {
                ValidatePropertyValue(ApplicationPlanningActivityLog.IPAdressProperty, value, "IPAdress");
                SetValue<string>(ApplicationPlanningActivityLog.IPAdressProperty, value);
            }
        }

        public static readonly PropertyDescriptor IPAdressProperty = new PropertyDescriptor("IPAdress", 14, true, 255);

        /// <summary>
        /// Fills only Time, Action and ResultValue in the new object's data list, indexed by each
        /// descriptor's Index; every other slot keeps whatever the list already holds.
        /// </summary>
        internal override void InitializeDefaultValues(System.Collections.ArrayList data)
        {
            data[TimeProperty.Index] = DateTime.Now;
            data[ActionProperty.Index] = 0;
            data[ResultValueProperty.Index] = 0;
        }

        /// <summary>
        /// Names IDApplicationPlanningProperty as the parent link, the same descriptor that
        /// IsMyParent and OnObjectParentChanged read.
        /// </summary>
        public static readonly ObjectDescriptor ObjectType = new ObjectDescriptor("ApplicationPlanningActivityLog", "ApplicationPlanningActivityLog", ApplicationPlanningActivityLog.IDApplicationPlanningProperty, null);
        /// <summary>
        /// Declared after every descriptor it lists because static field initializers run in
        /// textual order; placed above them, the array would be filled with nulls.
        /// </summary>
        private static readonly PropertyDescriptor[] AllDescriptors = new PropertyDescriptor[] { IDProjectProperty, IDApplicationPlanningProperty, UserIDProperty, TimeProperty, ActionProperty, ResultValueProperty, ReferenceProperty, YearProperty, PeriodProperty, ScenarioProperty, CompanyProperty, ExtendedInfoProperty, ComputerProperty, IPAdressProperty };
    }
}
