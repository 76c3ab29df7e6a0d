using System;
using System.Collections.Generic;
using AlnoLix.Tree;
using AlnoLix.Tools;

namespace AlnoLix.Controls
{
    /// <summary>
    /// SharedString class structure was already implemented and it is not possible to serialize materialized class
    /// Dictionaries are not able to serialize because they contain Tree type elements and Tree element can not be serialized
    /// Simple string type is used instead
    /// </summary>
    [Serializable()]
    class ProjectSharedStringSerializeHelper
    {
        private Dictionary<string, string> properties;
        private Dictionary<string, string> localizedValues;

        /// <summary>
        /// Flattens the shared string into plain strings so it can be serialized without any Tree
        /// objects. Dictionary.Add throws if two values share one culture.
        /// </summary>
        public ProjectSharedStringSerializeHelper(ProjectSharedString str)
        {
            properties = new Dictionary<string, string>();
            properties.Add(ProjectSharedString.Property_Name, str.Name);
            properties.Add(ProjectSharedString.Property_Description, str.Description);
            properties.Add(ProjectSharedString.Property_IDCreatorLanguage, str.CreatorLanguageID.ToString());
            // Stores only the project ID, not the project itself; loading must look the project up
            // again.
            properties.Add(ProjectSharedString.Property_IDProject, str.Project.ID.ToString());
            properties.Add(ProjectSharedString.Property_IDProjectSharedStringType, str.ProjectSharedStringTypeEnum.ToString());

            localizedValues = new Dictionary<string, string>();
            foreach (var item in str.ProjectSharedStringValues)
            {
                localizedValues.Add(item.ProjectLanguage.Culture, item.Content);
            }
        }

        /// <summary>
        /// Parameterless constructor for deserialization; both dictionaries stay null until set.
        /// </summary>
        public ProjectSharedStringSerializeHelper()
        { }

        public Dictionary<string, string> Properties
        {
            get { return properties; }
            set { properties = value; }
        }

        public Dictionary<string, string> LocalizedValues
        {
            get { return localizedValues; }
            set { localizedValues = value; }
        }
    }
}
