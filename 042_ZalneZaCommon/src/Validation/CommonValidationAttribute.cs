using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Globalization;

namespace ZalneZa.Common.Validation
{
    /// <summary>
    /// Represents base class for extended/overriden validation attributes.
    /// </summary>
    public abstract class CommonValidationAttribute : ValidationAttribute
    {
        #region Properties

        /// <summary>
        /// Gets or sets the feature that disables validation.
        /// </summary>
        public object DisabledIn
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the feature which enables validation.
        /// </summary>
        public object EnabledIn
        {
            get;
            set;
        }
        #endregion

        #region Overridden members

        public override string FormatErrorMessage(string name)
        {
            // Uses this class's ErrorMessageString, so DefaultErrorMessage applies when no message
            // is configured.
            return String.Format(CultureInfo.CurrentCulture, this.ErrorMessageString, name);
        }

        protected string ErrorMessageString
        {
            get
            {
                // With neither ErrorMessage nor a resource name set, the subclass default is used.
                // Otherwise the base resolves the configured text.
                if (string.IsNullOrEmpty(ErrorMessage) && string.IsNullOrEmpty(ErrorMessageResourceName))
                {
                    return this.DefaultErrorMessage;
                }
                return base.ErrorMessageString;
            }
        }

        /// <summary>
        /// Validates whether the specified value is valid with respect to the current validation context. Also performs a check on the validation context.
        /// </summary>
        /// <param name="value">The value to validate.</param>
        /// <param name="validationContext">Additional infomation for validation.</param>
        /// <returns>
        /// An instance of the <see cref="T:System.ComponentModel.DataAnnotations.ValidationResult"/> class.
        /// </returns>
        protected sealed override ValidationResult IsValid(object value, ValidationContext validationContext)
        {
            // Switches are keys in Items, matched by the dictionary's key comparison. DisabledIn
            // is checked first and wins when both keys are present. When EnabledIn is set but its
            // key is absent, validation is skipped. With Items null both switches are ignored and
            // validation always runs.
            if (validationContext.Items != null)
            {
                if (this.DisabledIn != null && validationContext.Items.ContainsKey(this.DisabledIn))
                {
                    return ValidationResult.Success;
                }

                if (this.EnabledIn != null && !validationContext.Items.ContainsKey(this.EnabledIn))
                {
                    return ValidationResult.Success;
                }
            }
            // IsValid is sealed so subclasses implement IsValidEx and cannot bypass the switches.
            return this.IsValidEx(value, validationContext);
        }

        protected abstract ValidationResult IsValidEx(object value, ValidationContext validationContext);
        #endregion

        #region Help routines
        protected virtual string DefaultErrorMessage
        {
            get
            {
                // The base property is used here because ErrorMessageString calls this getter and
                // would recurse.
                return base.ErrorMessageString;
            }
        }

        /// <summary>
        /// Formats the message to display if validation fails.
        /// </summary>
        /// <returns>
        /// The formatted message to display if validation fails.
        /// </returns>
        /// <param name="name">The name to include in the formatted message.</param>
        /// <param name="value">The value of the validation item.</param>
        /// <param name="args">Optional arguments for error message.</param>
        public virtual string FormatErrorMessageEx(string name, object value, params object[] args)
        {
            // Placeholders are {0} for the name, {1} for the value, and {2} onward for the extra
            // args, so args "5" fills {2}. A placeholder beyond the supplied count makes
            // string.Format throw FormatException.
            var arguments = new List<object> { name, value };

            if (args != null)
            {
                arguments.AddRange(args);
            }

            return string.Format(CultureInfo.CurrentCulture, this.ErrorMessageString, arguments.ToArray());
        } 
        #endregion
    }
}
