using System;

using EltaNor.Common;

namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// Base class for an object displayed on the properties pane
    /// </summary>
    public abstract class PropertiesPaneItem
    {
        /// <summary>
        /// Event for changes made to object's properties.
        /// </summary>
        public event EventHandler<PropertyChangedEventArgs> Changed;

        /// <summary>
        /// Gets the Application Connection object for work with connector.
        /// </summary>
        public IApplicationConnection ApplicationConnection { get; set; }

        /// <summary>
        /// The object name displayed on the pane combobox
        /// </summary>
        public abstract string ObjectName { get; }

        /// <summary>
        /// Indicates whether the current object has the appropriate permission for write operation.
        /// </summary>
        public abstract bool IsReadOnly { get; }


        /// <summary>
        /// Converts a multi-line RSL string to an editable multi-line string
        /// </summary>
        /// <param name="text">The original RSL-formatted string</param>
        /// <returns>An editable multi-line string</returns>
        protected static string ConvertToMultiLine(string text)
        {
            if (!string.IsNullOrEmpty(text))
            {
                // Reserves 25% extra room, e.g. 40 characters gives a capacity of 50.
                var newText = new System.Text.StringBuilder(text.Length + text.Length / 4);

                // Turns "\n" into CRLF and "\\" into one backslash; any other escape is kept as
                // written.
                bool previousBackSlash = false;
                for (int i = 0; i < text.Length; i++)
                {
                    char currentChar = text[i];
                    if (previousBackSlash)
                    {
                        if (currentChar == 'n')
                        {
                            newText.Append("\r\n");
                        }
                        else if (currentChar == '\\')
                        {
                            newText.Append('\\');
                        }
                        else
                        {
                            newText.Append('\\');
                            newText.Append(currentChar);
                        }
                        previousBackSlash = false;
                    }
                    else if (currentChar == '\\' && i + 1 < text.Length)
                    {
                        previousBackSlash = true;
                    }
                    else
                    {
                        newText.Append(currentChar);
                    }
                }
                text = newText.ToString();
            }
            return text;
        }

        /// <summary>
        /// Converts a multi-line editable string to a RSL format string
        /// </summary>
        /// <param name="text">The edited multi-line string</param>
        /// <returns>An RSL-formatted string</returns>
        protected static string ConvertFromMultiLine(string text)
        {
            // Reverse of ConvertToMultiLine: line breaks become "\n" and backslashes are escaped.
            if (!string.IsNullOrEmpty(text))
            {
                // CRLF pairs are folded first so each line break is counted once.
                text = text.Replace("\r\n", "\n");
                var newText = new System.Text.StringBuilder(text.Length + text.Length / 4);
                
                bool previousBackSlash = false;
                for(int i = 0; i != text.Length; ++i)
                {
                    char currentChar = text[i];
                    if (previousBackSlash)
                    {
                        if (currentChar == '\\')
                        {
                            newText.Append(@"\\\\");
                        }
                        else if (currentChar == 'n')
                        {
                            newText.Append(@"\\n");
                        }
                        else if (currentChar == '\n')
                        {
                            newText.Append(@"\\\n");
                        }
                        else
                        {
                            newText.Append('\\');
                            newText.Append(currentChar);
                        }
                        previousBackSlash = false;
                    }
                    else if (currentChar == '\n')
                    {
                        newText.Append(@"\n");
                    }
                    else if (currentChar == '\\' && i + 1 < text.Length)
                    {
                        previousBackSlash = true;
                    }
                    else
                    {
                        newText.Append(currentChar);
                    }
                }

                text = newText.ToString();
            }
            return text;
        }
        /// <summary>
        /// Fires a change event, indicating that a change has been made to this object.
        /// </summary>
        protected void FireChanged()
        {
            // "##ANY" tells listeners that some property changed, without naming it.
            FireChanged("##ANY", null);
        }

        /// <summary>
        /// Fires a change event, indicating that a change has been made to this object
        /// property.
        /// </summary>
        /// <param name="property">The changed's object property name.</param>
        /// <param name="value">The changed's object property value.</param>
        protected void FireChanged(string property, object value)
        {
            // With no subscribers, nothing happens.
            if (Changed != null)
            {
                Changed(this, new PropertyChangedEventArgs(property, value));
            }
        }

        /// <summary>
        /// Handles the object's modified property.
        /// </summary>
        /// <param name="property">The modified object property name.</param>
        public virtual void HandleModifiedProperty(string property)
        {}
    }
}
