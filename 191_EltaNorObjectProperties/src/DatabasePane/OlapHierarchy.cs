/*
 * Presents an OLAP hierarchy in the properties pane through getter-only attributed properties.
 * Each getter reads straight from the wrapped IHierarchy on every call, so the pane reflects the
 * hierarchy's current values. The Property attributes give resource keys for category, label and
 * description, and they separate general facts from the advanced default-member and cardinality
 * details.
 */
using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectProperties.Common;

namespace EltaNor.ObjectProperties.DatabasePane
{
    public class OlapHierarchy : PropertiesPaneItem, IChangeable
    {
        private readonly IHierarchy _hierarchy;

        public OlapHierarchy(IHierarchy hierarchy)
        {
            _hierarchy = hierarchy;
        }

        /// <summary>
        /// The pane's object name is the hierarchy's display name.
        /// </summary>
        public override string ObjectName { get { return Name; } }

        public override bool IsReadOnly { get { return false; } }

        [Property(Category = @"Category_General",
                  Name = @"Name_Name",
                  Description = @"Description_Name")]
        public string Name
        {
            get { return _hierarchy.DisplayName; }
        }

        [Property(Category = @"Category_General",
                  Name = @"Name_Description",
                  Description = @"Description_Description")]
        public string Description
        {
            // The description passes through ConvertFromMultiLine before it is shown.
            get { return ConvertFromMultiLine(_hierarchy.Description); }
        }

        [Property(Category = @"Category_General",
                  Name = @"Name_UniqueName",
                  Description = @"Description_UniqueName")]
        public string UniqueName
        {
            get { return _hierarchy.UniqueName; }
        }

        [Property(Category = @"Category_Advanced",
                  Name = @"Name_DefaultElementName",
                  Description = @"Description_DefaultElementName")]
        public string DefaultElementName
        {
            // The default element is the hierarchy's default member, and both its name and its
            // unique name are shown.
            get { return _hierarchy.DefaultMemberName; }
        }

        [Property(Category = @"Category_Advanced",
                  Name = @"Name_DefaultElementUniqueName",
                  Description = @"Description_DefaultElementUniqueName")]
        public string DefaultElementUniqueName
        {
            get { return _hierarchy.DefaultMemberUniqueName; }
        }

        [Property(Category = @"Category_Advanced",
                  Name = @"Name_Cardinality",
                  Description = @"Description_Cardinality")]
        public long Cardinality
        {
            get { return _hierarchy.Cardinality; }
        }
    }
}
