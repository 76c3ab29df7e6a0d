using System;
using System.ComponentModel.DataAnnotations;

namespace ZalneZa.Common.Validation
{
    /// <summary>
    /// Ensures value is an ObjectId that is neither null nor empty
    /// if [Required] property is specified (the case by default).
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter, AllowMultiple = false)]
    public class ObjectIdAttribute : CommonValidationAttribute
    {
        public ObjectIdAttribute()
        {
            // Required is on by default. [ObjectId(Required = false)] turns the check off, and
            // then every value passes.
            this.Required = true;
        }

        public bool Required
        {
            get;
            set;
        }

        protected override ValidationResult IsValidEx(object value, ValidationContext validationContext)
        {
            // A value of another type becomes null here and is judged by ObjectId.IsNullOrEmpty
            // like a missing id.
            var objectId = value as ObjectId;

            if (this.Required && ObjectId.IsNullOrEmpty(objectId))
            {
                return new ValidationResult(FormatErrorMessage(validationContext.DisplayName));
            }

            return ValidationResult.Success;
        }

        protected override string DefaultErrorMessage
        {
            get { return @"Object Id must be specified for property '{0}'."; }
        }
    }
}
