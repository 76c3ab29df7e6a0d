/*
 * Holds one history record linking a model attribute to a table at a given ordinal. RefreshMember
 * copies a DataRow's columns into the private fields. Each public getter calls the inherited
 * GetMembers when Loaded is false, then returns the stored field.
 */
using System;

using System.Data;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	public class ModelAttributeTableMapHistory : HistoryBase
	{
    	/// <summary>
		/// Şema Özelliğinin Tablolarla Eşlemesi
		/// </summary>     	
		
		private Guid m_ID;
		private Guid m_IDModelAttribute;
		private Guid m_IDModelAttribueTable;
		private Int32 m_Ordinal;
    
		internal ModelAttributeTableMapHistory(DataObjectBase Parent) : base(Parent)
        {
        }
    
    	///<summary>
        ///Kayıt history modeline dönüştürülür.
        ///</summary>  
    	internal override void RefreshMember(DataRow dr)
        {
            	// Columns are looked up by name, so each must match the source table's column
            	// exactly as spelled here, including IDModelAttribueTable.
            	m_ID = DWConvertion.ToGuid(dr["ID"]);
            	m_IDModelAttribute = DWConvertion.ToGuid(dr["IDModelAttribute"]);
            	m_IDModelAttribueTable = DWConvertion.ToGuid(dr["IDModelAttribueTable"]);
            	// Convert.ToInt32 throws on a DBNull value, so every row needs an Ordinal.
            	m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
        }
    
	
		/// <summary>
		/// ID
		/// </summary>

    	public Guid ID
        {
            get
            {
                // Every getter repeats this Loaded check, so reading any property can trigger the
                // load. Before the fields are filled, they hold Guid.Empty and zero.
                if (!Loaded)
                    GetMembers();
                
                return m_ID;
            }
        }
    	
	
		/// <summary>
		/// Şema Özelliği
		/// </summary>

    	public Guid IDModelAttribute
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                
                return m_IDModelAttribute;
            }
        }
    	
	
		/// <summary>
		/// Şema Özelliğinin Tablosu
		/// </summary>

    	public Guid IDModelAttribueTable
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                
                return m_IDModelAttribueTable;
            }
        }
    	
	
		/// <summary>
		/// Tablonun Sırası
		/// </summary>

    	public Int32 Ordinal
        {
            get
            {
                if (!Loaded)
                    GetMembers();
                
                return m_Ordinal;
            }
        }
    	
	}
}
