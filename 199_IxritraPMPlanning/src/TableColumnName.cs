/*
 * Holds the column names of the database system tables as constants, so SQL text and data-reader
 * lookups share one spelling. YearDimension, for example, uses MemberId and MemberOrder both in
 * its select list and as reader keys, so a changed value must still match the stored column name.
 */
using Ixritra.PM.Planning.Alea;
using System.Data.OleDb;
using Microsoft.AnalysisServices.AdomdClient;
using Ixritra.PM.Planning;
using System.Resources;

namespace Ixritra.PM.Planning
{
	/// Represent the column names used in the database system tables.
	/// Added for simplicity of the usage and maintainability of the code.
	public struct TableColumnName
	{
		public const string SetId   			 = "set_id";
		public const string SetOrder             = "set_order";
		public const string DimensionId          = "dim_id";
		public const string DimensionName    	 = "dim_name";
		public const string DimensionDescription = "dim_desc";
		public const string DimensionType    	 = "dim_type";
		public const string DimensionShape   	 = "dim_shape";
		public const string DimensionTable  	 = "dim_table";
		public const string DimensionColumnName  = "dim_col_name";	
		public const string MemberId       	     = "mem_id";
		public const string MemberName    	     = "mem_name";
		public const string MemberParentId 	     = "mem_pid";
		public const string MemberType        	 = "mem_type";
		public const string MemberConsolidate    = "mem_consolidate";
		public const string EliminationStatus    = "elim_status";
		public const string FactId               = "fact_id";
		public const string FactType             = "fact_type";
		public const string MemberOrder          = "mem_order";
		public const string StartPeriodId        = "start_period_id";
		public const string EndPeriodId          = "end_period_id";
		public const string StartYearId          = "start_year_id";
		public const string EndYearId            = "end_year_id";
		/// <summary>
		/// The value is "col_name", not a period-prefixed name, so the constant's name and its
		/// column differ.
		/// </summary>
		public const string PeriodColumnName     = "col_name";
		/// <summary>
		/// Keep the constant name as spelled; renaming it breaks every reference to it.
		/// </summary>
		public const string FormalaType          = "formula_type";
		public const string PeriodicityId        = "pcty_id";
	}
}
