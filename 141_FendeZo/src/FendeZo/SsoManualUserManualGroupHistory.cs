//
// WARNUNG: Diese Datei wird bei jedem Aufruf von Wizard >>.NET COM Interop Framework generieren<< neu
//          erzeugt und bestehende Anpassungen werden ohne Nachfrage ueberschrieben!!
// #########################################################################################################
using System;
using System.ComponentModel;
using System.Data;
using System.Runtime.InteropServices;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace FendeZo
{
   /// <summary>
   /// Each instance holds three Guid values taken from one data row, and the string properties
   /// below hand them to COM clients.
   /// </summary>
   [ClassInterface(ClassInterfaceType.AutoDual), ComVisible(true), Guid("a3e143c3-8ce8-4e24-bd84-13f37a76edd8"),
    Description("SsoManualUserManualGroupHistory containing an old version of SsoManualUserManualGroup ")]
   public class SsoManualUserManualGroupHistory : HistoryBase
   {
       /// <summary>
       /// These three fields are written only by RefreshMember and read only by the getters, which
       /// return them as strings.
       /// </summary>
       private System.Guid m_ID;
       private System.Guid m_IDManualUser;
       private System.Guid m_IDManualGroup;
       
       internal SsoManualUserManualGroupHistory(Root root, DataObjectBase Parent)
           : base(root, Parent)
       {
       }

       /// <summary>
       /// Copies the ID, IDManualUser and IDManualGroup columns through DWConvertion.ToGuid. The
       /// row must contain all three columns, because the DataRow indexer throws ArgumentException
       /// for an unknown column name.
       /// </summary>
       internal override void RefreshMember(DataRow dr)
       {
                   m_ID = DWConvertion.ToGuid(dr["ID"]);
          m_IDManualUser = DWConvertion.ToGuid(dr["IDManualUser"]);
          m_IDManualGroup = DWConvertion.ToGuid(dr["IDManualGroup"]);
       }

        // ***************************** Eigenschaften *************************************
      
        /// <summary>
        /// Liefert die persistente ID des Objektes
        /// </summary>
        public string ID
        {
            // DispId 100, 110 and 120 set the dispatch ids that late-bound COM callers use, so
            // they must stay distinct and stable across the three properties.
            [DispId(100),Description("ID of the object")] 
            get
            {
                try
                {
                    // While Loaded is false, each read calls GetMembers before returning the
                    // field. Once Loaded is true, the stored value is returned directly.
                    if (!Loaded)
                        GetMembers();
                     return m_ID.ToString();
                }
                catch (Exception ex)
                {
                    // Any failure, including one raised inside GetMembers, leaves the getter as a
                    // COMTreeException wrapping the original exception. The other two getters
                    // repeat this pattern.
                    throw new COMTreeException(ex);
                }

            }
        }

        /// <summary>
        /// Liefert die ID des referenzierten manuellen Benutzers
        /// </summary>
        public string IDManualUser
        {
            [DispId(110),Description("Referenced ID of the manual user")] 
            get
            {
                try
                {
                    if (!Loaded)
                        GetMembers();
                     return m_IDManualUser.ToString();
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }

            }
        }

        /// <summary>
        /// Liefert die ID der referenzierten manuellen Gruppe
        /// </summary>
        public string IDManualGroup
        {
            [DispId(120),Description("Referenced ID of the manual group")] 
            get
            {
                try
                {
                    if (!Loaded)
                        GetMembers();
                     return m_IDManualGroup.ToString();
                }
                catch (Exception ex)
                {
                    throw new COMTreeException(ex);
                }

            }
        }

   }
}
