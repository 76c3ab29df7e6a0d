/*
 * A COM-visible data object that holds one registered application's ID, name, optional description
 * and key, and moves them between DataRow columns and its fields through the base class hooks.
 * RefreshMember reads a row into the fields, UpdateMember writes them into a row array by column
 * position after loading lazy state, and Clear resets them. Getters call OnAccess before reading,
 * and setters change a field only when CanChange(true) allows, then call SetChanged. Saving goes
 * through UpdateWithChildCollections, which writes only valid objects that are new or checked out.
 */
using System;
using System.Runtime.InteropServices;
using System.Data;
using System.ComponentModel;
using AlnoLix.Tools;
using AlnoLix.ServerLibrary;

namespace FendeZo
{
    /// <summary>
    /// The fixed Guid gives COM clients a stable class identity, and AutoDual with the DispId
    /// values below fixes the dispatch ids that late-bound callers use.
    /// </summary>
    [Guid("0063720b-0cae-4145-be15-5bbdcb0616b8")]
    [Description("Registerred Application for conditional security")]
    [ComVisible( true)]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    public class RegisterredApplication : DataObjectBase
    {
        #region Data member
        internal const string OBJECT_TYPE = "RegisterredApplication";
        internal const bool OBJECTGROUP_SSO = false;
        /// <summary>
        /// These names must equal the DataTable column names, since RefreshMember reads and
        /// UpdateMember writes by them.
        /// </summary>
        internal const string MEMBER_ID = "ID"; 
        internal const string MEMBER_NAME = "Name"; 
        internal const string MEMBER_DESCRIPTION = "Description"; 
        internal const string MEMBER_KEY = "Key";
        private Guid m_ID;
        internal protected RegisterredApplication(DataCollectionBase Parent, bool ReadOnly) : base(Parent, ReadOnly) { }
        private string m_Name = string.Empty;
        /// <summary>
        /// Null rather than empty, so a DBNull description column round-trips as null; Clear
        /// restores the same null.
        /// </summary>
        private string m_Description = null;
        private string m_Key = string.Empty;
        #endregion

        #region DataObject Basic
        [ComVisible(false)]
        public override Guid Identification()
        {
            return m_ID;
        }
        internal override void Identification(Guid ID)
        {
            m_ID = ID;
        }
        internal override string IdentificationColumn()
        {
            return MEMBER_ID;
        }
        internal override bool IsSsoMember()
        {
            return OBJECTGROUP_SSO;
        }
        internal override bool MultipleParentType()
        {
            return true;
        }
        [ComVisible(false)]
        public override string IdentificationName()
        {
            OnAccess();
            return m_Name;
        }
        [ComVisible(false)]
        public override string ObjectType()
        {
            return OBJECT_TYPE;
        }
        [ComVisible(false)]
        public static string ObjectName()
        {
            return OBJECT_TYPE;
        }

        protected override void RefreshCollections()
        {
        }

        protected override bool MakeNameUnique()
        {
            return false;
        }

        protected internal override void Clear()
        {
            // Only the three data fields are reset after the base clear; m_ID is left as it was.
            base.Clear();
            m_Name = string.Empty;
            m_Description = null;
            m_Key = string.Empty;
        }
        internal override void RefreshMember(DataRow dr)
        {
            // The ID goes through its string form into DWConvertion.ToGuid, while Name and Key are
            // cast directly, so those two columns must hold strings and not DBNull.
            m_ID = DWConvertion.ToGuid(dr[MEMBER_ID].ToString());
            m_Name = ((string)dr[MEMBER_NAME]);
            
            // Description is the only column checked for DBNull, which becomes null instead of
            // failing the string cast.
            if (!(dr[MEMBER_DESCRIPTION] is DBNull))
            {
                m_Description = ((string)dr[MEMBER_DESCRIPTION]);
            }
            else
            {
                m_Description = null;
            }
            
            m_Key = ((string)dr[MEMBER_KEY]);
            
        }
        protected override void UpdateMember(DataTable dt, ref object[] arr)
        {
            // Lazy state is loaded first so the array receives complete values rather than
            // unloaded ones.
            if (!LazyLoaded())
            {
                LoadLazyProperties(true);
            }
            // Each value lands at its column's index, so arr must be at least as long as
            // dt.Columns; a missing column gives IndexOf -1 and the write throws.
            arr[dt.Columns.IndexOf(MEMBER_ID)] = m_ID;
            arr[dt.Columns.IndexOf(MEMBER_NAME)] = m_Name;
            arr[dt.Columns.IndexOf(MEMBER_DESCRIPTION)] = m_Description;
            arr[dt.Columns.IndexOf(MEMBER_KEY)] = m_Key;
        }

        protected override void LoadLazy(DataRow dr, bool refresh)
        {
            // No members here are lazy, so beyond the validity check there is nothing to load.
            if (!IsValid) return;
        }

        internal override bool UpdateWithChildCollections(bool recursive, bool throwException)
        {
            // if IsValid and modified perform an update
            if (IsValid)
            {
                // An unchanged object skips Update and still reports true; only a failed Update
                // returns false.
                if (IsCheckedout || IsNew)
                {
                    if (!Update(throwException))
                        return false;
                }
            }
            return true;
        }

        #endregion

        #region Properties
        /// <summary>
        /// read-only ID DataObject
        /// </summary>
        [DispId(50000)]
        [Description("read-only ID of the data object")]
        public string ID
        {
            // The Guid is exposed as a string so COM callers get plain text.
            get { return m_ID.ToString(); }
        }
        /// <summary>
        /// returns the parent collection
        /// </summary>
        [DispId(50001)]
        [Description("Returns the parent object.")]
        public RegisterredApplications Parent
        {
            get
            {
                OnAccess();
                return (RegisterredApplications)m_Parent;
            }
        }

        /// <summary>
        /// returns the Histories collection
        /// </summary>
        [DispId(50002)]
        [Description("return the RegisterredApplicationHistories collection")]
        public RegisterredApplicationHistories History 
        {
            get 
            {
                try
                {
                    // A new history collection is built and bound to this object on every read,
                    // and any failure reaches COM callers wrapped in a COMTreeException.
                    RegisterredApplicationHistories H = new RegisterredApplicationHistories(Root);
                    H.Init(this);
                    return H;
                }
                catch (Exception e)
                {
                    throw new COMTreeException(e);
                }
            }
        }
        #endregion

        #region SSO Members
        [DispId(120)]
        [Description("Unique name of the application")]
        public string Name
        {
            get
            {
                OnAccess();
                return m_Name;
            }
            set
            {
                // When CanChange(true) is false the new value is dropped and nothing is marked
                // changed.
                if (CanChange(true))
                {
                    m_Name = value;
                    SetChanged();
                }
            }
        }
        [DispId(130)]
        [Description("Description of the registerred application")]
        public string Description
        {
            get
            {
                OnAccess();
                return m_Description;
            }
            set
            {
                if (CanChange(true))
                {
                    m_Description = value;
                    SetChanged();
                }
            }
        }
        [DispId(140)]
        [Description("Key to verify the correct application upto 100 chars")]
        public string Key
        {
            get
            {
                OnAccess();
                return m_Key;
            }
            set
            {
                if (CanChange(true))
                {
                    m_Key = value;
                    SetChanged();
                }
            }
        }
        #endregion
    }
}
