using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

namespace ZalneZa.Common.Validation
{
    /// <summary>
    /// Validates an object against its data annotations and throws ValidationException on the
    /// first failure. A scenario is handed to the attributes as a key of the context items, where
    /// CommonValidationAttribute.EnabledIn and DisabledIn look for it.
    /// </summary>
    public static class Validation
    {
        public static void Validate(object instance, object scenario = null)
        {
            var items = (scenario == null) ? null : new Dictionary<object, object> { { scenario, null } };
            Validator.ValidateObject(instance, new ValidationContext(instance, null, items), true);
        }

        public static void Validate(object instance, bool validateAllProperties)
        {
            Validator.ValidateObject(instance, new ValidationContext(instance, null, null), validateAllProperties);
        }
    }
}
