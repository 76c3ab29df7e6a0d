/*
 * Keeps one history row of an authorization object: its ID, the ID of its object type, name,
 * optional description, identity and two flags. RefreshMember fills all seven fields from a
 * DataRow. Every property getter calls GetMembers when Loaded is false and then returns its field,
 * so a caller never has to load the object first. Description is the only field that accepts a
 * database null.
 */
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
    //----------------------------------------------------------------------------
    //----------------------------------------------------------------------------
    //
    /// <generate>
    /// <summary>
    /// This class is a History class for the AuthorizationObject class
    /// </summary>
    /// <namespace>
    /// This class is part of the security namespace.
    /// </namespace>
    /// </generate>
    //
    //--------------------
    public class AuthorizationObjectHistory : HistoryBase
    {
        //------------------------------------------------------------
        // Members
        //------------------------------------------------------------
        private System.Guid                     m_ID;
        private System.Guid                     m_IDAuthorizationObjectType;
        private string                          m_Name;
        private string                          m_Description;
        private string                          m_Identity;
        private bool                            m_Active;
        private bool                            m_AddedByLogon;

        //------------------------------------------------------------

        internal AuthorizationObjectHistory( DataObjectBase Parent ) : base(Parent)
        {
        }

        /// <summary>
        /// Fields are assigned one after another in column order. If one conversion throws, the
        /// fields before it already hold the new row's values and the fields after it keep their
        /// old ones.
        /// </summary>
        internal override void RefreshMember( System.Data.DataRow dr )
        {
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_IDAuthorizationObjectType = DWConvertion.ToGuid(dr["IDAuthorizationObjectType"]);
            // Name is cast straight to string, so a DBNull in this column throws
            // InvalidCastException, unlike Description below.
            m_Name = (string)dr["Name"];
            // Description maps DBNull to null, and any other value is cast to string. Callers of
            // the Description property must therefore expect null.
            if(!( dr["Description"] is System.DBNull ))
                m_Description = (string)dr["Description"];
            else
                m_Description = null;
            // Identity, like Name, is cast without a DBNull check.
            m_Identity = (string)dr["Identity"];
            m_Active = DWConvertion.ToBoolean(dr["Active"]);
            m_AddedByLogon = DWConvertion.ToBoolean(dr["AddedByLogon"]);
        }

        public   System.Guid        ID
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_ID; 
            }
        }

        public   System.Guid        IDAuthorizationObjectType
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_IDAuthorizationObjectType; 
            }
        }

        public   string        Name
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_Name; 
            }
        }

        /// <summary>
        /// Returns null when the stored description was a database null.
        /// </summary>
        public   string        Description
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_Description; 
            }
        }

        public   string        Identity
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_Identity; 
            }
        }

        public   bool        Active
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_Active; 
            }
        }

        public   bool        AddedByLogon
        {
            get
            { 
                if(!Loaded)
                    GetMembers();
                return m_AddedByLogon; 
            }
        }

        //------------------------------------------------------------

    }
}
