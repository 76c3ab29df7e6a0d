/*
 * Immutable pair of a member's unique name and caption, set once in the constructor and passed
 * through unchecked.
 */
namespace EltaNor.DatabaseInterfaces
{
    public class SimpleMemberInfo
    {
        #region Variables

        private readonly string _uniqueName;
        private readonly string _caption;

        #endregion

        #region Constructors

        public SimpleMemberInfo(string uniqueName, string caption)
        {
            _uniqueName = uniqueName;
            _caption = caption;
        }

        #endregion

        #region Properties

        public string UniqueName
        {
            get { return _uniqueName; }
        }

        public string Caption
        {
            get { return _caption; }
        }

        #endregion
    }
}
