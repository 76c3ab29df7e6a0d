/*
 * Implements INotifyDataErrorInfo with a list of ValidationErrorInfo per property. Each rule runs
 * a check. On failure it stores an error with ERROR_CODE and raises ErrorsChanged. On success it
 * removes that code's error and raises ErrorsChanged if the property had an entry. A property
 * whose list becomes empty is removed from the dictionary, so HasErrors only needs to count keys.
 * Derived validators add rules by calling Required or ValidateRule.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.ComponentModel;
using System.Linq;
using EvroLix.ScheduledTasks.Common.Helpers;

namespace EvroLix.ScheduledTasks.Validators
{
    public class ValidatorBase : INotifyDataErrorInfo
    {
        #region Properties

        /// <summary>
        /// Every rule here records its error under this one code. A property therefore holds at
        /// most one rule error, and a new failure replaces the earlier message.
        /// </summary>
        protected const int ERROR_CODE = 1;

        private Dictionary<string, List<ValidationErrorInfo>> _errors { get; set; }

        #endregion

        #region Constructor
        public ValidatorBase()
        {
            Log.Info("Entered ValidatorBase.ctor");
            _errors = new Dictionary<string, List<ValidationErrorInfo>>();
        }

        #endregion

        #region Events
        public event EventHandler<DataErrorsChangedEventArgs> ErrorsChanged;

        protected virtual void OnErrorsChanged(string propertyName)
        {
            if (ErrorsChanged != null)
                ErrorsChanged(this, new DataErrorsChangedEventArgs(propertyName));
        }
        #endregion

        #region Methods
        public void Clear()
        {
            List<string> keys = _errors.Keys.ToList();
            // Works on a copy of the keys taken up front, each key visited once, since emptied
            // properties are removed from _errors. Each pass notifies the property it touched.
            do
            {
                // With no errors stored, the key list is empty from the start, and Clear raises no
                // events.
                if (keys.Count > 0)
                {
                    var keyName = keys.First();
                    keys.RemoveAt(0);

                    //eliminam validarile pentru toate proprietatile de tip required
                    RemoveErrorFromPropertyIfErrorCodeAlreadyExist(keyName, ERROR_CODE);

                    OnErrorsChanged(keyName);
                }
            } while (keys.Count > 0);
        }


        /// <summary>
        /// A passing rule on a property with no stored errors raises no event.
        /// </summary>
        protected void RemoveErrorFromPropertyAndNotifyErrorChanges(string propertyName, int errorCode)
        {
            if (_errors.ContainsKey(propertyName))
            {
                RemoveErrorFromPropertyIfErrorCodeAlreadyExist(propertyName, errorCode);
                OnErrorsChanged(propertyName);
            }
        }

        protected void RemoveErrorFromPropertyIfErrorCodeAlreadyExist(string propertyName, int errorCode)
        {
            List<ValidationErrorInfo> listOfErrors;
            if (_errors.ContainsKey(propertyName))
            {
                listOfErrors = _errors[propertyName];
                // SingleOrDefault throws if two errors share the code. The add path below keeps it
                // to one by removing the old error first.
                var errorInfo = listOfErrors.SingleOrDefault<ValidationErrorInfo>(error => error.ErrorCode == errorCode);
                if (errorInfo != null)
                {
                    listOfErrors.Remove(errorInfo);
                    if (listOfErrors.Count == 0)
                    {
                        _errors.Remove(propertyName);
                    }
                }
            }
        }

        /// <summary>
        /// Replaces any existing error with the same code, then appends the new one and always
        /// notifies.
        /// </summary>
        protected void AddErrorToPropertyAndNotifyErrorChanges(string propertyName, ValidationErrorInfo errorInfo)
        {
            RemoveErrorFromPropertyIfErrorCodeAlreadyExist(propertyName, errorInfo.ErrorCode);

            if (!_errors.ContainsKey(propertyName))
            {
                _errors.Add(propertyName, new List<ValidationErrorInfo>());
            }
            _errors[propertyName].Add(errorInfo);
            OnErrorsChanged(propertyName);
        }

        #endregion

        # region Interface Implementation  INotifyDataErrorInfo

        /// <summary>
        /// A null or empty name returns the error lists of every property, not a flat list of
        /// errors. An unknown name returns null.
        /// </summary>
        public IEnumerable GetErrors(string propertyName)
        {
            if (String.IsNullOrEmpty(propertyName))
                return _errors.Values;
            else
                return _errors.ContainsKey(propertyName) ? _errors[propertyName] : null;
        }

        #endregion

        #region Properties INotifyDataErrorInfo

        public bool HasErrors
        {
            get { return _errors.Count > 0; }
        }

        #endregion

        #region Rules

        /// <summary>
        /// Fails for null, for a value on the date of DateTime.MaxValue, or for a value whose time
        /// of day is 23:59:59.9999999.
        /// </summary>
        public bool Required(string propertyName, string message, DateTime? value)
        {
            return ValidateRule(propertyName, message,
                                () => value.HasValue && !value.Value.Date.Equals(DateTime.MaxValue.Date) && !value.Value.TimeOfDay.Equals(DateTime.MaxValue.TimeOfDay));
        }

        public bool Required(string propertyName, string message, string value)
        {
            return ValidateRule(propertyName, message, () => !string.IsNullOrEmpty(value));
        }

        /// <summary>
        /// This rule passes only when the value is false.
        /// </summary>
        public bool Required(string propertyName, string message, bool value)
        {
            return ValidateRule(propertyName, message, () => !value);
        }

        /// <summary>
        /// Passes when at least one value is non-empty. For example, {"", "a"} passes, while {"",
        /// null} or an empty array fails and marks every listed property.
        /// </summary>
        public bool Required(string[] propertyNames, string message, string[] values)
        {
            return ValidateRule(propertyNames, string.Format(message), 
                () =>
                    {
                        var isRequired = false;
                        foreach (var val in values)
                        {
                            isRequired |= !string.IsNullOrEmpty(val);
                        }

                        return isRequired;
                    });
        }

        /// <summary>
        /// Passes when at least one flag is true. Otherwise every listed property gets the message.
        /// </summary>
        public bool Required(string[] propertyNames, string message, bool[] values)
        {
            return ValidateRule(propertyNames, string.Format(message),
                () =>
                    {
                        var isRequired = false;
                        foreach (var val in values)
                        {
                            isRequired |= val;
                        }

                        return isRequired;
                    });
        }

        /// <summary>
        /// Lets a rule choose its message while it checks, for example a different message for each
        /// bad entry.
        /// </summary>
        public delegate bool Validate(out string message);

        public bool ValidateRule(string property, Validate ruleCheck)
        {
            string message;
            var isValid = ruleCheck(out message);

            if (!isValid)
            {
                // Drops every stored error for the property, not just ERROR_CODE ones, so this
                // message becomes its only error.
                if (_errors.ContainsKey(property))
                    _errors.Remove(property);
                AddErrorToPropertyAndNotifyErrorChanges(property, new ValidationErrorInfo { ErrorCode = ERROR_CODE, ErrorMessage = message });
                return false;
            }
            
            RemoveErrorFromPropertyAndNotifyErrorChanges(property, ERROR_CODE);
            return true;
        }

        public bool ValidateRule(string property, string message, Func<bool> ruleCheck)
        {
            if (!ruleCheck())
            {
                AddErrorToPropertyAndNotifyErrorChanges(property, new ValidationErrorInfo { ErrorCode = ERROR_CODE, ErrorMessage = message });
                return false;
            }
            RemoveErrorFromPropertyAndNotifyErrorChanges(property, ERROR_CODE);
            return true;
        }

        /// <summary>
        /// One shared check drives all the listed properties. Failure adds the same message to each
        /// property, and success clears each one in turn.
        /// </summary>
        public bool ValidateRule(string[] properties, string message, Func<bool> ruleCheck)
        {
            if (!ruleCheck())
            {
                foreach (var property in properties)
                {
                    AddErrorToPropertyAndNotifyErrorChanges(property, new ValidationErrorInfo { ErrorCode = ERROR_CODE, ErrorMessage = message });
                }
                return false;
            }

            foreach (var property in properties)
            {
                RemoveErrorFromPropertyAndNotifyErrorChanges(property, ERROR_CODE);
            }

            return true;
        }

        #endregion
    }
}
