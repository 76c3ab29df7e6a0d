namespace FendeZo
{
    /// <summary>Data object that stores the history (versions) of project roles.</summary>
    [System.ComponentModel.Description("ProjectRoleHistory containing an old version of ProjectRole ")]
    [System.Runtime.InteropServices.Guid("c264ac5a-fbdb-4fd4-89b4-6311754240e1")]
    [System.Runtime.InteropServices.ComVisible(true)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.AutoDual)]
    public class ProjectRoleHistory : HistoryBase
    {
        private System.Guid m_ID;
        private System.Guid m_IDProjectOrModel;
        private string m_Name;
        private string m_Description;
        /// <summary>
        /// Starts as a non-null wrapper holding the default; RefreshMember then either assigns a
        /// value or marks it null, so the ChildOrder getter never returns null.
        /// </summary>
        private DoubleValue m_ChildOrder = new DoubleValue(DoubleValue.DefaultValue, false);
        internal ProjectRoleHistory(Root root, DataObjectBase Parent)
            : base(root, Parent)
        {
        }
        internal override void RefreshMember(System.Data.DataRow dr)
        {
            m_ID = AlnoLix.Tools.DWConvertion.ToGuid(dr["ID"]);
            m_IDProjectOrModel = AlnoLix.Tools.DWConvertion.ToGuid(dr["IDProjectOrModel"]);
            // Name is cast without a DBNull check, so a row with a null Name throws here.
            m_Name = (string)dr["Name"];
            // A DBNull description becomes a null string instead of failing the string cast.
            if (!(dr["Description"] is System.DBNull))
            {
                m_Description = (string)dr["Description"];
            }
            else
            {
                m_Description = null;
            }
            // A DBNull ChildOrder is kept as a null state in the same wrapper instance, not
            // replaced by a new object.
            if (!(dr["ChildOrder"] is System.DBNull))
            {
                m_ChildOrder.Value = (double)dr["ChildOrder"];
            }
            else
            {
                m_ChildOrder.SetNull();
            }
        }

        /// <summary>ID of the object</summary>
        /// <remarks>ID of the object</remarks>
        [System.Runtime.InteropServices.DispId(100)]
        [System.ComponentModel.Description("ID of the object")]
        public string ID
        {
            get
            {
                try
                {
                    // Members are read on first access only; any failure, including in the lazy
                    // load, reaches COM callers as a COMTreeException.
                    if (!Loaded) GetMembers();
                    return m_ID.ToString();
                }
                catch (System.Exception exception)
                {
                    // Wrapping every exception gives COM clients a single exception type for all
                    // history getters.
                    throw new COMTreeException(exception);
                }
            }
        } //ID

        /// <summary>Referenced ID of either project or any model</summary>
        /// <remarks>Referenced ID of either project or any model</remarks>
        [System.Runtime.InteropServices.DispId(110)]
        [System.ComponentModel.Description("Referenced ID of either project or any model")]
        public string IDProjectOrModel
        {
            get
            {
                try
                {
                    if (!Loaded) GetMembers();
                    return m_IDProjectOrModel.ToString();
                }
                catch (System.Exception exception)
                {
                    throw new COMTreeException(exception);
                }
            }
        } //IDProjectOrModel

        /// <summary>Unique name of the role within the parent</summary>
        /// <remarks>Unique name of the role within the parent</remarks>
        [System.Runtime.InteropServices.DispId(120)]
        [System.ComponentModel.Description("Unique name of the role within the parent")]
        public string Name
        {
            get
            {
                try
                {
                    if (!Loaded) GetMembers();
                    return m_Name;
                }
                catch (System.Exception exception)
                {
                    throw new COMTreeException(exception);
                }
            }
        } //Name

        /// <summary>Description of the role</summary>
        /// <remarks>Description of the role</remarks>
        [System.Runtime.InteropServices.DispId(130)]
        [System.ComponentModel.Description("Description of the role")]
        public string Description
        {
            get
            {
                try
                {
                    if (!Loaded) GetMembers();
                    return m_Description;
                }
                catch (System.Exception exception)
                {
                    throw new COMTreeException(exception);
                }
            }
        } //Description

        /// <summary>ChildOrder for the ranking of roles in case of preferred role</summary>
        /// <remarks>If a role is reused in a child project as preferred role, then this role is ranked by the childorder, if there are more preferred roles.</remarks>
        [System.Runtime.InteropServices.DispId(140)]
        [System.ComponentModel.Description("ChildOrder for the ranking of roles in case of preferred role")]
        public FendeZo.DoubleValue ChildOrder
        {
            // Returns the same DoubleValue instance each time, so a later refresh changes what
            // earlier callers hold.
            get
            {
                try
                {
                    if (!Loaded) GetMembers();
                    return m_ChildOrder;
                }
                catch (System.Exception exception)
                {
                    throw new COMTreeException(exception);
                }
            }
        } //ChildOrder
    } //ProjectRoleHistory
} //FendeZo
