/*
 * Lists ten table kinds plus Unknown, numbered 0 to 10, each member also identified by an
 * EnumMetaIdentification GUID.
 */
using System;

namespace AlnoLix.Tree
{
    public enum EMetaTableType
	{
		[EnumMetaIdentification("2FDBF45A-033C-45F3-B849-731B6E1E9A21")]
		Unknown = 0,

		[EnumMetaIdentification("CE096112-923B-458F-894F-EF63D3E9B7E9")]
		Combined = 1,

		[EnumMetaIdentification("C01081A8-C90E-4697-AE94-78ACC9DCF0DD")]
		Map = 2,

		/// <summary>
		/// Object and Type are valid member names because C# keywords are lowercase; code reaches
		/// them as EMetaTableType.Object and EMetaTableType.Type.
		/// </summary>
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
}
