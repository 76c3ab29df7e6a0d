/*
 * Enumerates the subsystems, each tagged with a GUID through EnumMetaIdentification; there is no
 * Unknown member, and Reporting comes first.
 */
using System.CodeDom.Compiler;

namespace AlnoLix.Tree
{
	/// <summary>
	/// The subsystems of onVision Engine
	/// </summary>	
	public enum ESubSystem
	{
		/// <summary>
		/// Reporting is set to 0, so default(ESubSystem), such as a field never assigned, reads as
		/// Reporting rather than as an unset marker.
		/// </summary>
		[EnumMetaIdentification("C7830FB8-9B1C-4D25-8F45-09F5B5B433F0")]
		Reporting = 0,
		[EnumMetaIdentification("F5881358-3E64-453F-A56E-1DB8D7B96322")]
		StringHierarchy,
		[EnumMetaIdentification("A99AD7E3-C3FF-448C-812C-204442CB3FB6")]
		Project,
		[EnumMetaIdentification("63D545D0-2437-4DFB-B59F-23114021A56A")]
		SharedMedia,
		[EnumMetaIdentification("B02B7807-986D-44DF-AECA-27987958ABC4")]
		Internal,
		[EnumMetaIdentification("70083446-664A-4732-A1BE-3227D0528935")]
		Modelling,
        /// <summary>
        /// Values follow position: ALEA is 6, Variable 7 and VisualFramework 8, so a member
        /// inserted above shifts every value after it.
        /// </summary>
        [EnumMetaIdentification("5E2DFE71-79E8-435D-88C0-41F173175995")]
        ALEA,
        [EnumMetaIdentification("AFC65A6B-4E05-4B53-A06E-4EE97E58CF6D")]
		Variable,
		[EnumMetaIdentification("B3B996EE-5D2D-4931-AF0D-4F9FAC8D5AD8")]
        VisualFramework,
        [EnumMetaIdentification("77DD86EA-651E-473F-9839-57828D8E53DC")]
        SSO,
        [EnumMetaIdentification("B5F5481B-AA29-4C50-83D6-67F96114C770")]
		DatabaseSource,
		[EnumMetaIdentification("C8ECEA8F-19F3-455A-AD3D-6A1E911372F8")]
		Security,
		[EnumMetaIdentification("CE35409C-0BD9-4CA3-AFAF-776D6181120D")]
		Planning,
        [EnumMetaIdentification("BD9C436F-E5FF-459E-AB82-97C85B544D45")]
		ReportingBook,
		[EnumMetaIdentification("18B1D425-16D7-4074-9F30-A773754CBE66")]
		ApplicationData,
		[EnumMetaIdentification("845F0AD1-50E4-4C44-A1BB-EC9C535D2EEB")]
		SharedString,
		/// <summary>
		/// List is 16, the highest of the 17 members.
		/// </summary>
		[EnumMetaIdentification("3FB058F4-E75A-4ED0-AAFD-FAA882078A55")]
		List,
	}
}
