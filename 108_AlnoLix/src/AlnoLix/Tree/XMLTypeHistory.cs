/*
 * Holds one history record of an XML type: its ID, name, version, description, XSD and default
 * XML. RefreshMember copies these values from a data row. Each public property calls GetMembers
 * before returning its field whenever Loaded is false, so the first read of any property can
 * trigger loading.
 */
using System;
using AlnoLix.ServerAPI.Database;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
   public class XMLTypeHistory : HistoryBase
   {
      internal XMLTypeHistory(DataObjectBase Parent):base(Parent)
      { }

      internal override void RefreshMember(System.Data.DataRow dr)
      {
         // The ID cell goes to DWConvertion.ToGuid without a string conversion, unlike the other
         // tree classes.
         m_ID = DWConvertion.ToGuid(dr["ID"]);
         // Name, Version and XSD are cast directly, so a DBNull in any of those columns throws
         // InvalidCastException.
         m_Name = (string)dr["Name"];           
         m_Version = (string)dr["Version"];           
         // Description and DefaultXML are nullable columns; a DBNull there becomes a null string.
         if( !(dr["Description"] is System.DBNull) )
           m_Description = (string)dr["Description"];
          else
            m_Description = null;        
         m_XSD = (string)dr["XSD"];           
         if( !(dr["DefaultXML"] is System.DBNull) )
           m_DefaultXML = (string)dr["DefaultXML"];
         else
            m_DefaultXML = null;        
      }

       private System.Guid m_ID;       
       private string m_Name;       
       private string m_Version;       
       private string m_Description;       
       private string m_XSD;       
       private string m_DefaultXML;       

       /// <summary>
       /// Primary Key
       /// </summary>
       public System.Guid ID
       {
            get
            {
                // The Loaded check repeats in every getter, so whichever property is read first
                // does the loading.
                if( !Loaded )
                    GetMembers();
                return m_ID;
            }
       }            
       
       /// <summary>
       /// Name
       /// </summary>
       public string Name
       {
            get
            {
                if( !Loaded )
                    GetMembers();
                return m_Name;
            }
       }            
       
       /// <summary>
       /// Version
       /// </summary>
       public string Version
       {
            get
            {
                if( !Loaded )
                    GetMembers();
                return m_Version;
            }
       }            
       
       /// <summary>
       /// Description
       /// </summary>
       public string Description
       {
            get
            {
                if( !Loaded )
                    GetMembers();
                return m_Description;
            }
       }            
       
       /// <summary>
       /// XSD file for verify XML
       /// </summary>
       public string XSD
       {
            get
            {
                if( !Loaded )
                    GetMembers();
                return m_XSD;
            }
       }            
       
       /// <summary>
       /// Enhanced xml file for GDIP datasource
       /// </summary>
       public string DefaultXML
       {
            get
            {
                if( !Loaded )
                    GetMembers();
                return m_DefaultXML;
            }
       }            
       
	}
}
