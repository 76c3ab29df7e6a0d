namespace EltaNor.OlapObjectModel
{
    /// <summary>
    /// Which OLAP settings changed: those of a cube, or of one dimension of a cube.
    /// </summary>
    public class OlapSettingsPath
    {
        public enum Type
        {
            Cube,
            Dimension
        }

        public Type PathType { get; set; }
        public string Cube { get; set; }
        public string Dimension { get; set; }
    }

    /// <summary>
    /// A cube's settings added to the collection.
    /// </summary>
    public class CubeSettingsEventArgs : System.EventArgs
    {
        public ICubeSettings CubeSettings { get; private set; }

        public CubeSettingsEventArgs(ICubeSettings settings)
        {
            CubeSettings = settings;
        }
    }
}
