using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Linq.Expressions;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel;


namespace EltaNor.ObjectProperties.Common
{
    /// <summary>
    /// Represents attribute of property.
    /// </summary>
    public class PropertyAttribute : Attribute
    {
        /// <summary>
        /// Initializes a new instance of PropertyAttribute.
        /// </summary>
        public PropertyAttribute()
        {
            // By default the pane does not ask the owner about visibility or enabled state;
            // setting either flag makes it consult IPropertyStateResolver.
            AskForVisible = false;
            AskForEnabled = false;
        }

        /// <summary>
        /// Gets or sets type of editor.
        /// </summary>
        public EditorType EditorType
        {
            get;
            set;
        }

        /// <summary>
        /// Says which string part a TextsEditor edits, as Name or Description.
        /// </summary>
        public EditedStringProperty EditedStringProperty
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets name of property.
        /// </summary>
        public string Name
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets category of property.
        /// </summary>
        public string Category
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets description of property.
        /// </summary>
        public string Description
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets type of converter.
        /// </summary>
        public Type TypeConverter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets property type.
        /// </summary>
        public PropertiesTypes PropertyType
        {
            get;
            set;
        }

        public bool AskForVisible
        {
            get;
            set;
        }

        public bool AskForEnabled
        {
            get;
            set;
        }
    }
}
