/*
 * Exposes one historical record of a global data source through four read-only properties: Name,
 * Description, SourceType and ConnectionString. Each getter calls OnAccess first and then reads
 * its value from the inherited RawData by the matching GlobalDataSource property descriptor, so
 * the record uses the same descriptors as the live object. None of the properties has a setter.
 */
namespace ZalneZa.Repository.Metadata.Objects
{
	using System;
	using System.Data;
	using System.Diagnostics.CodeAnalysis;
	
	using ZalneZa.Common;
	using ZalneZa.Common.Database.Common;
	using ZalneZa.Common.Validation;
	using ZalneZa.Repository.Contracts.DataContracts;
	using ZalneZa.Repository.Common.Exceptions;
	using ZalneZa.Repository.Common.Metadata;
	using ZalneZa.Repository.Common.Metadata.Selection;
	using ZalneZa.Repository.Metadata;
	using ZalneZa.Repository.Metadata.Exceptions;

	[Serializable]
	public class GlobalDataSourceHistory : HistoryBase
	{
	    // Constructors

	    #region Constructors

		internal GlobalDataSourceHistory ( DataObjectBase parent ) : base ( parent )
		{}

	    #endregion

		// Properties
		// Regular properties

	    #region Properties

		public string Name
		{
			get
			{
				// Every getter here calls OnAccess before it touches RawData; keep that order when
				// adding properties.
				OnAccess ();
				return RawData.GetValue<string> ( Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.Name );
			}
		}
		
		public string Description
		{
			get
			{
				OnAccess ();
				return RawData.GetValue<string> ( Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.Description );
			}
		}
		
		public string SourceType
		{
			get
			{
				OnAccess ();
				return RawData.GetValue<string> ( Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.SourceType );
			}
		}
		
		public string ConnectionString
		{
			get
			{
				OnAccess ();
				// The connection string comes back as the stored string, with no conversion.
				return RawData.GetValue<string> ( Common.Metadata.ObjectDescriptors.GlobalDataSource.Properties.ConnectionString );
			}
		}
	    #endregion
	}
}
