using System;
using AlnoLix.Tools;

namespace AlnoLix.Tree
{
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition TMetaDataType.
	/// Id= '8c1b7f4a-f565-4e42-8db6-8f86c598026f'
	/// Description= ''
	/// </summary>
	public enum EMetaDataType
	{
		[EnumMetaIdentification("3BBA6540-1FCD-41A6-B10E-FDD956F7753F")]
		Unknown = 0,
		[EnumMetaIdentification("A992250B-C51C-4A83-8461-6FFE8A478292")]
		Datetime = 1,
		[EnumMetaIdentification("C4ABE8AA-FC44-41CF-B8F6-2FBABE480132")]
		Float = 2,
		[EnumMetaIdentification("10736B28-21EE-48F8-8609-47E81993DB67")]
		Integer = 3,
		[EnumMetaIdentification("6DC39932-7C48-4978-94A6-3D91FFCB61AE")]
		String = 4,
	}
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition TMetaTableType.
	/// Id= '39fce3a5-6bc6-43d6-821b-ad0e63d0419f'
	/// Description= ''
	/// </summary>
	public enum EMetaTableType
	{
		[EnumMetaIdentification("2FDBF45A-033C-45F3-B849-731B6E1E9A21")]
		Unknown = 0,
		[EnumMetaIdentification("CE096112-923B-458F-894F-EF63D3E9B7E9")]
		Combined = 1,
		[EnumMetaIdentification("C01081A8-C90E-4697-AE94-78ACC9DCF0DD")]
		Map = 2,
		[EnumMetaIdentification("CFDC76A8-3216-4C2F-A82A-36A6D46C15D5")]
		Object = 3,
		[EnumMetaIdentification("AB9DE38D-6E2B-408D-ACB0-69913233F6FA")]
		Schema = 4,
		[EnumMetaIdentification("EC7872F6-2672-4A1C-9E64-154CEC8EDB5C")]
		SchemaMap = 5,
		[EnumMetaIdentification("9312A905-830E-4747-8794-04EF7B894C1F")]
		Second = 6,
		[EnumMetaIdentification("0FF57603-1EE2-406A-AA4E-5F66A29554B7")]
		Test = 7,
		[EnumMetaIdentification("E489B5CB-D861-4003-A79C-E917491DF1FD")]
		Type = 8,
		[EnumMetaIdentification("CB97E5FC-AC0F-4296-9CFD-E9BEADDAE79A")]
		ChildObject = 9,
		[EnumMetaIdentification("D9BDBA24-51D2-4287-BAD5-F9C639912A2B")]
		Store = 10,
	}
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition TModelDimensionType.
	/// Id= 'ecbce294-11ad-4122-9418-f2f439fcf5ca'
	/// Description= ''
	/// </summary>
	public enum EModelDimensionType
	{
		[EnumMetaIdentification("635DC91F-0272-45E7-846A-61ACD395C177")]
		Unknown = 0,
	}
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition TApplicationAccountProperty.
	/// Id= 'e5c4afe8-0f48-4356-a295-ad85f6136082'
	/// Description= ''
	/// </summary>
	public enum EApplicationAccountProperty
	{
		[EnumMetaIdentification("39EBD2D7-422F-4E57-9A4B-327AEB5382C9")]
		Unknown = 0,
		[EnumMetaIdentification("C0961130-9DA8-4139-BE87-36723FB558E7")]
		Assets = 1,
		[EnumMetaIdentification("3C708D10-694B-4DEA-B10D-3952F154CBF9")]
		Liabilities = 2,
		[EnumMetaIdentification("B976DF53-0A3A-4578-A927-192BA3E29693")]
		Expenses = 3,
		[EnumMetaIdentification("4E6E8D1D-18EB-48B2-952D-0C366D471945")]
		Revenue = 4,
	}
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition TApplicationBookingType.
	/// Id= 'a52ce1ff-9320-4081-8b7c-f8ae365fa7ba'
	/// Description= ''
	/// </summary>
	public enum EApplicationBookingType
	{
		[EnumMetaIdentification("4CE20E46-3B6D-4537-BB7F-9D5031481C7C")]
		Unknown = 0,
		[EnumMetaIdentification("5527A20B-5E02-4994-A2ED-16FFBFE96E9B")]
		Company = 1,
		[EnumMetaIdentification("CBBB0E66-95E4-42D6-B332-1F06758C30EC")]
		Group = 2,
		[EnumMetaIdentification("B15F3FD2-6CDB-43AE-84F9-46BB8597B069")]
		Segment = 3,
		[EnumMetaIdentification("A5944812-396D-4825-A696-3549A957CB93")]
		Template = 4,
		[EnumMetaIdentification("56FA023B-1B85-4343-BBC5-B561F8BA04A0")]
		CompanySegment = 5,
		[EnumMetaIdentification("D610F149-CD1F-4DB4-B707-D85BDC5868FF")]
		GroupSegment = 6,
		[EnumMetaIdentification("80B70B1E-A4A8-4598-BED6-57831E672A38")]
		CarryForward = 7,
		[EnumMetaIdentification("F0E95683-7A15-456B-A01F-B8CA2D3163A0")]
		TemplateGroup = 8,
		[EnumMetaIdentification("9F5E9098-81C8-442F-89DB-67F5B98775D6")]
		TemplateCompany = 9,
		[EnumMetaIdentification("A15C23E6-2B27-4CCC-A0A7-1F1686F427EC")]
		RecurringCompany = 10,
		[EnumMetaIdentification("184FF46A-9589-41B1-87FD-838EE050F11C")]
		RecurringGroup = 11,
	}
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition TAuthorizationObjectType.
	/// Id= '4771912c-ebe0-4641-9e77-6b692f4cd95d'
	/// Description= ''
	/// </summary>
	public enum EAuthorizationObjectType
	{
		[EnumMetaIdentification("08E39D29-09CC-4638-9E14-E50B066A5399")]
		Unknown = 0,
		[EnumMetaIdentification("CBDF3849-24F6-4162-A1CF-40820E174BFA")]
		ManualUser = 1,
		[EnumMetaIdentification("57E2F1AA-9E96-46B4-9E11-C437711F1A98")]
		ManualGroup = 2,
		[EnumMetaIdentification("C0248421-1639-405E-A576-314B151BABFD")]
		CustomUser = 3,
		[EnumMetaIdentification("7DDFB027-6931-4CDF-BF87-AE5602C65B57")]
		CustomGroup = 4,
		CreatorUser = 5,
		CreatorGroup = 6,
		Person = 7,
		Public = 8,
		USER = 9,
		GROUP = 10,
		ROLE = 11,
		CATEGORY = 12,
	}
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition AleaDriver.
	/// Id= 'd8882e78-4c7e-4b4e-81c5-f741828ecd74'
	/// Description= 'Driver types for olap.'
	/// </summary>
	public enum AleaDriver
	{
		/// <summary>
		/// Unlike most enums here these members have no identification attribute, so only the
		/// numeric value identifies them.
		/// </summary>
		ODBO = 0,
		Native = 1,
		XMLA = 2,
	}
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition TDatabaseAuthenticationType.
	/// Id= 'e8da27ae-40a7-43ae-8f9f-07ab024c6776'
	/// Description= ''
	/// </summary>
	public enum EDatabaseAuthenticationType
	{
		[EnumMetaIdentification("859B38B8-3A68-4D7A-A8D8-DB662167544A")]
		Unknown = 0,
		[EnumMetaIdentification("86B7C52C-2304-4097-B681-A20781261CEE")]
		Basic = 1,
		[EnumMetaIdentification("5EF5C47E-0021-45EF-8FFC-553D4219429F")]
		Existingconnection = 2,
		[EnumMetaIdentification("F3308EB4-9385-421D-9550-5383BA8246BE")]
		Windows = 3,
		[EnumMetaIdentification("21455B7D-751F-415A-BED3-5EEC65002D1D")]
		Kerberos = 4,
		[EnumMetaIdentification("2286A721-3E92-4824-A32A-0510EBE4EC97")]
		HTTP = 5,
		[EnumMetaIdentification("86A5F0D4-68DA-4DD4-97E6-CA5038985E50")]
		DorverenSSO = 6,
	}
	/// <summary>
	/// Enumeration implementation according to TORVODEX SchemaData definition CompareLogic.
	/// Id= '1c43e9f6-a1c6-4ced-a2fc-15918e9b5eb9'
	/// Description= ''
	/// </summary>
	public enum CompareLogic
	{
		/// <summary>
		/// Unknown is 9 here and not 0 as in the other enums, so default(CompareLogic) is Less.
		/// </summary>
		Less = 0,
		LessOrEqual = 1,
		Equal = 2,
		GreaterOrEqual = 3,
		Greater = 4,
		NotEqual = 5,
		Like = 6,
		NotLike = 7,
		SelectIn = 8,
		Unknown = 9,
	}
}
