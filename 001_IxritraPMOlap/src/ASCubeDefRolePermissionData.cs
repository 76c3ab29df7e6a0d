namespace Ixritra.PM.Olap
{
    /// <summary>
    /// Adds the functionality of needing RoleID and CubeID under CubeDefRolePermissionData class.
    /// </summary>
    class ASCubeDefRolePermissionData: CubeDefRolePermissionData
    {
        /// <summary>
        /// Both ids are -1 until they are set.
        /// </summary>
        private int _roleID = -1;
        private int _cubeID = -1;

        public int RoleID
        {
            get { return _roleID; }
            set { _roleID = value; }
        }
        
        public int CubeID
        {
            get { return _cubeID; }
            set { _cubeID = value; }
        }
    }
}
