/*
 * Rejects a value unless it is a string with at least one non-whitespace character; the base class
 * first decides whether this check runs at all.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace ZalneZa.Common.Validation
{
    /// <summary>
    /// Ensures value has ConnectionString specified.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class ConnectionStringAttribute : CommonValidationAttribute
    {
        #region CommonValidationAttribute Members

        protected override ValidationResult IsValidEx(object value, ValidationContext validationContext)
        {
            // A non-string value becomes null here, so it fails the same way as a missing one.
            var connString = value as string;

            if (string.IsNullOrWhiteSpace(connString))
            {
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
            }

            return ValidationResult.Success;
        }

        protected override string DefaultErrorMessage
        {
            // FormatErrorMessage fills {0} with the context's DisplayName.
            get { return @"Connection string must be specified for property '{0}'."; }
        }
        #endregion

    }
}
