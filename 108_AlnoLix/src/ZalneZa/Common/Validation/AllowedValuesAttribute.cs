/*
 * Data-annotations validation attribute that accepts a value only when it equals one of the values
 * given to the constructor. Otherwise the error message names the member, the value, and the
 * allowed values as a comma-separated list, with null entries written as "null".
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using ZalneZa.Common.Extenders;

namespace ZalneZa.Common.Validation
{
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class AllowedValuesAttribute : CommonValidationAttribute
    {
        private readonly object[] _validValues;

        public AllowedValuesAttribute(params object[] validValues)
            : base()
        {
            // Passing a single null argument gives a null array, which accepts every value.
            _validValues = validValues;
        }

        protected override ValidationResult IsValidEx(object value, ValidationContext validationContext)
        {
            if (_validValues == null)
            {
                return ValidationResult.Success;
            }

            // Contains uses object equality, so the boxed type must match: allowed values 1 and 2
            // reject a long 1.
            var isValid = _validValues.Contains(value);

            if (isValid)
            {
                return ValidationResult.Success;
            }

            return new ValidationResult(this.FormatErrorMessageEx(validationContext.DisplayName, value, new object[] { (_validValues.Select(o => !object.Equals(o, null) ? o.ToString() : "null").ToCommaSeparatedList()) }));
        }

        protected override string DefaultErrorMessage
        {
            get { return "Value '{1}' of '{0}' is invalid. Allowed values are {2}."; }
        }
    }
}
