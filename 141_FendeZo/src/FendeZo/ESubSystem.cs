using C60 = FendeZo;

using System;

namespace FendeZo
{
	/// <summary>
	/// The numeric values and identifier strings must stay fixed. Renumbering or editing an
	/// identifier would break any stored or exchanged data that refers to a subsystem.
	/// </summary>
	public enum ESubSystem
	{
		/// <summary>
		///	Reporting object
		/// </summary>
		[EnumMetaIdentification("C7830FB8-9B1C-4D25-8F45-09F5B5B433F0")]
		Reporting			= 0,
		/// <summary>
		///	String Managment (ie. Comments, Names, Attribute, Links, ExtendedAttributes)
		///	But NOT Cross-References
		/// </summary>
		[EnumMetaIdentification("F5881358-3E64-453F-A56E-1DB8D7B96322")]
		StringHierarchy		= 1,
		/// <summary>
		///	Project server API
		/// </summary>
		[EnumMetaIdentification("A99AD7E3-C3FF-448C-812C-204442CB3FB6")]
		Project				= 2,
		/// <summary>
		///	FDB specific
		/// </summary>
		[EnumMetaIdentification("63D545D0-2437-4DFB-B59F-23114021A56A")]
		SharedMedia			= 3,
		/// <summary>
		///	Non Specific
		/// </summary>
		[EnumMetaIdentification("B02B7807-986D-44DF-AECA-27987958ABC4")]
		Internal			= 4,
		/// <summary>
		///	Model specific
		/// </summary>
		[EnumMetaIdentification("70083446-664A-4732-A1BE-3227D0528935")]
		Modelling			= 5,
		/// <summary>
		///	ALEA file
		/// </summary>
		[EnumMetaIdentification("5E2DFE71-79E8-435D-88C0-41F173175995")]
		ALEA				= 6,
		/// <summary>
		///	Variables
		/// </summary>
		[EnumMetaIdentification("AFC65A6B-4E05-4B53-A06E-4EE97E58CF6D")]
		Variable			= 7,
		/// <summary>
		///	GUI functionality
		/// </summary>
		[EnumMetaIdentification("B3B996EE-5D2D-4931-AF0D-4F9FAC8D5AD8")]
		VisualFramework		= 8,
		/// <summary>
		///	Forms Authentication (Win2KAuth) or ConnectID
		/// </summary>
		[EnumMetaIdentification("77DD86EA-651E-473F-9839-57828D8E53DC")]
		SSO					= 9,
		/// <summary>
		///	Database Importing
		/// </summary>
		[EnumMetaIdentification("B5F5481B-AA29-4C50-83D6-67F96114C770")]
		DatabaseSource		= 10,
		/// <summary>
		/// Security, Planning, ReportingBook and ApplicationData carry identifiers but no summary.
		/// The attribute is what ties each one to its identifier.
		/// </summary>
		[EnumMetaIdentification("C8ECEA8F-19F3-455A-AD3D-6A1E911372F8")]
		Security			= 11,
		[EnumMetaIdentification("CE35409C-0BD9-4CA3-AFAF-776D6181120D")]
		Planning			= 12,
		[EnumMetaIdentification("BD9C436F-E5FF-459E-AB82-97C85B544D45")]
		ReportingBook		= 13,
		[EnumMetaIdentification("18B1D425-16D7-4074-9F30-A773754CBE66")]
		ApplicationData		= 14,
		/// <summary>
		///	TP_DB, lookup string hierarchy
		/// </summary>
		[EnumMetaIdentification("845F0AD1-50E4-4C44-A1BB-EC9C535D2EEB")]
		SharedString		= 15,
		/// <summary>
		/// This is the last member. A new subsystem takes the next free number and its own new
		/// identifier, and neither may be reused.
		/// </summary>
		[EnumMetaIdentification("3FB058F4-E75A-4ED0-AAFD-FAA882078A55")]
		List				= 16
	}
}
