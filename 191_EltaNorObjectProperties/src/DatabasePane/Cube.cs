using Torvodex.Olap.ObjectModel;
using EltaNor.ObjectProperties.Common;

namespace EltaNor.ObjectProperties.DatabasePane
{
    /// <summary>
    /// Property grid item showing one cube; for a cube of a SAP BW alias its variables open in the
    /// variable definitions dialog (SapVariablesEditor reads the cube as Inner).
    /// </summary>
    public class Cube : PropertiesPaneItem, IChangeable
    {
        private readonly ICube _cube;

        public Cube(ICube cube)
        {
            _cube = cube;
        }

        /// <summary>
        /// The wrapped cube.
        /// </summary>
        public ICube Inner
        {
            get { return _cube; }
        }

        public override string ObjectName { get { return Name; } }

        public override bool IsReadOnly { get { return false; } }

        [Property(Category = @"Category_General",
                  Name = @"Name_Name",
                  Description = @"Description_Name")]
        public string Name
        {
            get { return _cube.DisplayName; }
        }

        [Property(Category = @"Category_General",
                  Name = @"Name_Description",
                  Description = @"Description_Description")]
        public string Description
        {
            get { return ConvertFromMultiLine(_cube.Description); }
        }

        [Property(Category = @"Category_General",
                  Name = @"Name_UniqueName",
                  Description = @"Description_UniqueName")]
        public string UniqueName
        {
            get { return _cube.UniqueName; }
        }

        [Property(EditorType = EditorType.SapVariables,
                  Category = @"Category_Advanced",
                  Name = @"Name_SapVariables",
                  Description = @"Description_SapVariables")]
        public string SapVariables
        {
            get { return string.Empty; }
            set { }
        }
    }
}
