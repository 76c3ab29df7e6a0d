using System;
using System.Text;

namespace Dorveren.CompanyOn.Core.Util
{
    /// <summary>
    /// A single name/value property of a workspace page.
    /// </summary>
    public class WorkspacePageProperty
    {
        private string propertyName;
        private string propertyValue;

        /// <summary>
        /// Creates the property from a definition in the form name=value.
        /// </summary>
        /// <param name="propertyDef">The property definition.</param>
        public WorkspacePageProperty(string propertyDef)
        {
            // A null or empty definition leaves both name and value null instead of throwing.
            ParseProperty(propertyDef);
        }

        /// <summary>
        /// Creates the property from a name and a value.
        /// </summary>
        /// <param name="propertyName">Name of the property.</param>
        /// <param name="propertyValue">Value of the property.</param>
        public WorkspacePageProperty(string propertyName, string propertyValue)
        {
            // A name is required, while a null value is allowed and is written as an empty value
            // by ToString.
            if (String.IsNullOrEmpty(propertyName))
            {
                throw new CompanyOnException(string.Empty, string.Empty);
            }

            PropertyName = propertyName;
            PropertyValue = propertyValue;
        }

        public string PropertyName
        {
            get
            {
                return propertyName;
            }
            private set
            {
                propertyName = value;
            }
        }

        public string PropertyValue
        {
            get
            {
                return propertyValue;
            }
            private set
            {
                propertyValue = value;
            }
        }

        /// <summary>
        /// Produces name=value, the same form ParseProperty reads, so a value containing '=' cannot
        /// be read back.
        /// </summary>
        public override string ToString()
        {
            StringBuilder builder = new StringBuilder();
            builder.Append(PropertyName);
            builder.Append("=");
            // A null value yields "name=", for example "Color=" rather than a missing value part.
            if (PropertyValue == null)
            {
                builder.Append(string.Empty);
            }
            else
            {
                builder.Append(PropertyValue);
            }
            return builder.ToString();
        }

        /// <summary>
        /// Splits a name=value definition into name and value.
        /// </summary>
        /// <param name="propertyDef">The property definition.</param>
        private void ParseProperty(string propertyDef)
        {
            if (String.IsNullOrEmpty(propertyDef))
            {
                return;
            }

            // Exactly one '=' is accepted: "a=b" gives name "a" and value "b", "a=b=c" gives three
            // parts and throws, and "a=" gives an empty value.
            string[] parts = propertyDef.Split(new char[] { '=' });

            if (parts.Length != 2)
            {
                throw new CompanyOnException("The given property " + propertyDef + " is not in the correct format", string.Empty);
            }

            PropertyName = parts[0];
            PropertyValue = parts[1];
        }
    }
}
