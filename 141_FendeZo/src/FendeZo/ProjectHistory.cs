/*
 * A read-only, COM-visible view of an older saved version of a project. Its ID, Name, Description
 * and UpgradeVersion getters return fields that RefreshMember copies from a data row, and each
 * getter calls GetMembers first while Loaded is false. The Properties collection is instead built
 * fresh on every read for the same parent and StampVersion. Every public getter rethrows any
 * exception wrapped in COMTreeException.
 */
using System;
using FendeZo;
using System.Runtime.InteropServices;
using AlnoLix.ServerAPI;
using AlnoLix.Tools;
using System.ComponentModel;


namespace FendeZo
{
    /// <summary>
    /// The fixed Guid and AutoDual dual interface give COM clients a stable class identity, and the
    /// DispIds below fix each member's dispatch number.
    /// </summary>
    [Guid("29edec16-aadd-4219-a7af-e5c73fcac2a0")]
    [ClassInterface(ClassInterfaceType.AutoDual)]
    [ComVisible(true)]
    [Description("ProjectHistory containing an old version of Project ")]
    public class ProjectHistory : HistoryBase
    {
        #region Private Members

        private Guid m_ID;
        private string m_Name;
        private string m_Description;
        private int m_UpgradeVersion;

        #endregion
 
        internal ProjectHistory(Root root, DataObjectBase Parent): base(root, Parent) {}

        /// <summary>
        /// returns the Properties collection
        /// </summary>
        public PropertiesHistory Properties
        {
            [Description("return the Properties collection")]
            get
            {
                try
                {
                    // A new, uncached collection is built on each access. It is initialised with
                    // this history's parent and StampVersion, so it shows the properties as they
                    // were in this version.
                    PropertiesHistory Ret = new PropertiesHistory(Root());
                    Ret.Init(Parent(), StampVersion);
                    return Ret;
                }
                catch (Exception error)
                { throw new COMTreeException(error); }
            }
        }

        internal override void RefreshMember(System.Data.DataRow dr)
        {
            // ID is readonly    
            m_ID = DWConvertion.ToGuid(dr["ID"]);
            m_Name = (string)dr["Name"];
            // Of the four columns, only Description may hold DBNull, which becomes null. The other
            // columns are cast or converted directly.
            if ((dr["Description"] is System.DBNull))
                m_Description = null;
            else
                m_Description = ((string) (dr["Description"]));
            // Convert.ToInt32 accepts any numeric column type, so an Int64 value of 3 becomes 3. A
            // value outside the Int32 range throws.
            m_UpgradeVersion = System.Convert.ToInt32(dr["UpgradeVersion"]);
        }

        public string ID
        {
            [Description("ID of the project")]
            [DispId(120)]
            get
            {
                try
                {
                    // The same lazy-load check guards every getter, so whichever property is read
                    // first triggers the load.
                    if (!Loaded) { GetMembers(); }
                    // The Guid is returned in its default 36-character hyphenated text form.
                    return m_ID.ToString();
                }
                catch (Exception error)
                { throw new COMTreeException(error); }
            }
        }

        public string Name
        {
            [Description("unique name of the project within the object store")]
            [DispId(100)]
            get
            {
                try
                {
                    if (!Loaded) { GetMembers(); }
                    return m_Name;
                }
                catch (Exception error)
                { throw new COMTreeException(error); }
            }
        }

        public string Description
        {
            [Description("Description of the project")]
            [DispId(110)]
            get
            {
                try
                {
                    if (!Loaded) { GetMembers(); }
                    return m_Description;
                }
                catch (Exception error)
                { throw new COMTreeException(error); }
            }
        }

        public int UpgradeVersion
        {
            [Description("Version of the reporting in case of upgrading")]
            [DispId(130)]
            get
            {
                try
                {
                    if (!Loaded) { GetMembers(); }
                    return m_UpgradeVersion;
                }
                catch (Exception error)
                { throw new COMTreeException(error); }
            }
        }
    }
}
