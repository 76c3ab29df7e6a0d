/*
 * Holds the values of one history record of a model dimension attribute table step, copied from a
 * DataRow by RefreshMember. The fields start at defaults such as Guid.Empty and null. Every
 * property getter first calls GetMembers whenever Loaded is false, then returns the stored field.
 * Reading any property can therefore trigger loading, while RefreshMember only copies values and
 * never changes Loaded itself.
 */
using System;
using System.Data;
using System.Xml.Serialization;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{	
    /// <summary>
    /// Spiegelt einen Datensatz der Tabelle ModelDimensionAttributeTableStep in der DWC-Modelldatenbank 
    /// und enthält Methoden, Member und Eigenschaften für die History des Datensatzes.
    /// </summary>
	public class ModelDimensionAttributeTableStepHistory:HistoryBase
	{
		private Guid m_ID = Guid.Empty;
		private int m_Ordinal = 0;
		private Guid m_IDModelDimensionAttributTable = Guid.Empty;
		private Guid m_IDProjectCommand = Guid.Empty;
		private string m_MDXCube = null;
		private string m_MDXDimension = null;
		private string m_MDXHierarchy = null;
		private string m_MDXProperty = null;
		private string m_MDXAttributeMap = null;
		/// <summary>
		/// Kept for the lifetime of the history and updated in place by RefreshMember, through
		/// Value or SetNull, instead of being replaced.
		/// </summary>
		private IntValue m_MDXElementSource = new IntValue(IntValue.DefaultValue,false);

		internal ModelDimensionAttributeTableStepHistory(DataObjectBase Parent):base(Parent)
		{
		}
		internal override void RefreshMember(DataRow dr)
		{
			// ID, Ordinal and IDModelDimensionAttributTable are read without a DBNull check. For
			// Ordinal, Convert.ToInt32 throws on DBNull rather than returning 0.
			m_ID = DWConvertion.ToGuid(dr["ID"]);
			m_Ordinal = Convert.ToInt32(dr["Ordinal"]);
			m_IDModelDimensionAttributTable = DWConvertion.ToGuid(dr["IDModelDimensionAttributTable"]);
			// Nullable columns map DBNull back to the field's default: Guid.Empty for IDs and null
			// for strings. Refreshing from a new row therefore also clears values left over from
			// an earlier row.
			if (!(dr["IDProjectCommand"] is DBNull))
				m_IDProjectCommand = DWConvertion.ToGuid(dr["IDProjectCommand"]);
			else
				m_IDProjectCommand = Guid.Empty;
			// The direct string cast expects the column to hold text, and a value of any other
			// type throws InvalidCastException.
			if (!(dr["MDXCube"] is DBNull))
				m_MDXCube = (string)dr["MDXCube"];
			else
				m_MDXCube = null;
			if (!(dr["MDXDimension"] is DBNull))
				m_MDXDimension = (string)dr["MDXDimension"];
			else
				m_MDXDimension = null;
			if (!(dr["MDXHierarchy"] is DBNull))
				m_MDXHierarchy = (string)dr["MDXHierarchy"];
			else
				m_MDXHierarchy = null;
			if (!(dr["MDXProperty"] is DBNull))
				m_MDXProperty = (string)dr["MDXProperty"];
			else
				m_MDXProperty = null;
			if (!(dr["MDXAttributeMap"] is DBNull))
				m_MDXAttributeMap = (string)dr["MDXAttributeMap"];
			else
				m_MDXAttributeMap = null;
			// MDXElementSource tells a stored value apart from NULL through SetNull, so a zero
			// from the database stays a real value instead of meaning missing.
			if (!(dr["MDXElementSource"] is DBNull))
				m_MDXElementSource.Value = Convert.ToInt32(dr["MDXElementSource"]);
			else
				m_MDXElementSource.SetNull();
		}
		/// <summary>Spiegelt die Spalte ID der Datenbanktabelle wider</summary>
		public Guid ID
		{
			get
            {
                // The Loaded check is repeated in every getter, so whichever property is read
                // first decides when GetMembers runs.
                if (!Loaded)
                    GetMembers();
                return m_ID;
            }
		}
		/// <summary>Spiegelt die Spalte Ordinal der Datenbanktabelle wider</summary>
		public int Ordinal
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_Ordinal;
            }
		}
		/// <summary>Spiegelt die Spalte IDModelDimensionAttributTable der Datenbanktabelle wider</summary>
		public Guid IDModelDimensionAttributTable
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDModelDimensionAttributTable;
            }
		}
		/// <summary>Spiegelt die Spalte IDProjectCommand der Datenbanktabelle wider</summary>
		public Guid IDProjectCommand
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_IDProjectCommand;
            }
		}
		/// <summary>Spiegelt die Spalte MDXCube der Datenbanktabelle wider</summary>
		public string MDXCube
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_MDXCube;
            }
		}
		/// <summary>Spiegelt die Spalte MDXDimension der Datenbanktabelle wider</summary>
		public string MDXDimension
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_MDXDimension;
            }
		}
		/// <summary>Spiegelt die Spalte MDXHierarchy der Datenbanktabelle wider</summary>
		public string MDXHierarchy
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_MDXHierarchy;
            }
		}
		/// <summary>Spiegelt die Spalte MDXProperty der Datenbanktabelle wider</summary>
		public string MDXProperty
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_MDXProperty;
            }
		}
		/// <summary>Spiegelt die Spalte MDXAttributeMap der Datenbanktabelle wider</summary>
		public string MDXAttributeMap
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                return m_MDXAttributeMap;
            }
		}
		/// <summary>Spiegelt die Spalte MDXElementSource der Datenbanktabelle wider</summary>
		public IntValue MDXElementSource
		{
			get
            {
                if (!Loaded)
                    GetMembers();
                // Returns the IntValue itself, so callers see its null state as RefreshMember set
                // it.
                return m_MDXElementSource;
            }
		}
	}
}
