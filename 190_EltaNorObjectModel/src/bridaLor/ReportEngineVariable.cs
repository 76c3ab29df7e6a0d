/*
 * Holds one variable of an engine's report context entirely in memory. Its values come from the
 * constructor, and the only value it keeps is the user's own. Every change to a name, description,
 * default, value or persistence updates the context's timestamp and raises PropertyChanged.
 * Changes that store nothing are skipped. Refresh and Update touch no repository. Delete removes
 * the variable from the context's ReportEngineVariables and can succeed only once.
 */
using QuateTo.Tools.Xml;
using System;
using QuateTo.ObjectModel;
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// A variable of an engine's report context: held in memory by ReportEngineVariables and
    /// copied from and back to the definition's variables by the engines.
    /// </summary>
    internal class ReportEngineVariable : IReportVariable
    {
        private IReportContext _reportContext;
        private Guid _id;
        private string _name;
        private string _description;
        private bool _systemVariable;
        private string _userValue;
        private string _defaultValue;
        private bool _isPersistent;
        /// <summary>
        /// When true, Value gives the default value instead of the user value; setting Value makes
        /// it false, and ClearUserValues makes it true again.
        /// </summary>
        private bool _inheritsValue;
        /// <summary>
        /// Set by Delete so that a second Delete returns false instead of removing the variable
        /// again.
        /// </summary>
        private bool _deleted;
        private ReportVariableContextObject _contextObject;

        public ReportEngineVariable(IReportContext reportContext, Guid id, string name, bool systemVariable, string userValue, string defaultValue, bool isPersistent, bool inheritsValue)
        {
            _reportContext = reportContext;
            _id = id;
            _name = name;
            _systemVariable = systemVariable;
            _userValue = userValue;
            _defaultValue = defaultValue;
            _isPersistent = isPersistent;
            _inheritsValue = inheritsValue;
        }

        /// <summary>
        /// True while the variable has no value of its own and gives its default value.
        /// </summary>
        public bool InheritsValue
        {
            get { return _inheritsValue; }
        }

        public IReportContext Parent
        {
            get { return _reportContext; }
        }

        public Guid ID
        {
            get { return _id; }
        }

        public string UniqueName
        {
            get { return _name; }
            set { SetProperty(ref _name, value, ReportVariableProperty.Name); }
        }

        public string Description
        {
            get { return _description; }
            set { SetProperty(ref _description, value, ReportVariableProperty.Description); }
        }

        public string DefaultValue
        {
            get { return _defaultValue; }
            set { SetProperty(ref _defaultValue, value, ReportVariableProperty.DefaultValue); }
        }

        public string Value
        {
            // For example, with default "A" and user value "B", this returns "A" while inheriting
            // and "B" once a value has been set.
            get { return _inheritsValue ? _defaultValue : _userValue; }
            set
            {
                // A handler can veto the change; no field, timestamp or event is changed in that
                // case.
                if (ValueChanging != null)
                {
                    ReportVariableCancelEventArgs e = new ReportVariableCancelEventArgs(value);
                    ValueChanging(this, e);
                    if (e.Cancel)
                        return;
                }
                // Unlike the setters that use SetProperty, this always stores the value and raises
                // its events, even when the value is the same.
                _userValue = value;
                _inheritsValue = false;
                // The context's timestamp is updated so that its holders can see the variables
                // changed.
                _reportContext.UpdateTimeStamp();
                if (ValueChanged != null)
                    ValueChanged(this, new ReportVariableEventArgs(this));
                if (PropertyChanged != null)
                    PropertyChanged(this, new ReportVariablePropertyChangedEventArgs(this, ReportVariableProperty.Value));
            }
        }

        public bool IsSystemVariable
        {
            get { return _systemVariable; }
        }

        public bool IsSystemUserVariable
        {
            get { return false; }
        }

        public bool IsPersistent
        {
            get { return _isPersistent; }
            set
            {
                // Setting the same value again does nothing and raises no event.
                if (_isPersistent == value)
                    return;
                _isPersistent = value;
                _reportContext.UpdateTimeStamp();
                if (PropertyChanged != null)
                    PropertyChanged(this, new ReportVariablePropertyChangedEventArgs(this, ReportVariableProperty.Persistency));
            }
        }

        public IContextObject ContextObject
        {
            get
            {
                if (_contextObject == null)
                    _contextObject = new ReportVariableContextObject(this);
                return _contextObject;
            }
        }

        /// <summary>
        /// An engine variable keeps no role or user values.
        /// </summary>
        public IVariableValues Values
        {
            get { return null; }
        }

        /// <summary>
        /// Variables are controlled by the context: its report's permission.
        /// </summary>
        public ObjectPermissionAccess Permission
        {
            // This needs the context to have a parent report.
            get { return _reportContext.Parent.Permission; }
        }

        public bool IsDeleted
        {
            get { return _deleted; }
        }

        public bool ClearAllValues()
        {
            // An engine variable keeps only a user value, so clearing all values is the same as
            // clearing the user value.
            return ClearUserValues();
        }

        public bool ClearUserValues()
        {
            _userValue = null;
            // The variable goes back to giving its default value.
            _inheritsValue = true;
            _reportContext.UpdateTimeStamp();
            return true;
        }

        public bool ClearRoleValues()
        {
            // There are no role values, so false is returned and nothing changes.
            return false;
        }

        public void ClearCachedValues()
        {
        }

        public void Copy(XmlBuilder builder)
        {
            ReportVariableCopyAndOverwriteHelper.Export(this, builder);
        }

        public void Overwrite(XmlLoader loader)
        {
            ReportVariableCopyAndOverwriteHelper.Overwrite(this, loader);
        }

        public bool Refresh()
        {
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);
            return true;
        }

        public bool Update()
        {
            // Nothing is written to a repository; Update only updates the timestamp and raises
            // Updated.
            _reportContext.UpdateTimeStamp();
            if (Updated != null)
                Updated(this, EventArgs.Empty);
            return true;
        }

        public bool Delete()
        {
            if (_deleted)
                return false;
            (_reportContext.ReportVariables as ReportEngineVariables).RemoveInternal(this);
            _deleted = true;
            if (Deleted != null)
                Deleted(this, EventArgs.Empty);
            return true;
        }

        public T Service<T>() where T : class
        {
            // No other services are offered: a type is served only if this object already is one.
            return this as T;
        }

        public override string ToString()
        {
            return _name;
        }

        private void SetProperty(ref string field, string value, ReportVariableProperty property)
        {
            // The strings are compared with ==, which compares their text, so assigning an equal
            // string does not update the timestamp or raise an event.
            if (field == value)
                return;
            field = value;
            _reportContext.UpdateTimeStamp();
            if (PropertyChanged != null)
                PropertyChanged(this, new ReportVariablePropertyChangedEventArgs(this, property));
        }

        public event EventHandler<EventArgs> Refreshed;
        public event EventHandler<EventArgs> Updated;
        public event EventHandler<EventArgs> Deleted;
        public event EventHandler<ReportVariableEventArgs> ValueChanged;
        public event EventHandler<ReportVariableCancelEventArgs> ValueChanging;
        public event EventHandler<ReportVariablePropertyChangedEventArgs> PropertyChanged;
    }
}
