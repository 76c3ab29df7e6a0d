/*
 * The Id extension method turns an EMetaTableType into its fixed Guid, using one switch that
 * covers Unknown and ten other members. The Guids are literals, so changing one changes the value
 * that every caller of Id compares against.
 */
using System;

namespace AlnoLix.Tree
{
	public static class ExtenderEMetaTableType
	{
		   public static Guid Id(this EMetaTableType type)
		   {
		   			switch (type)
		   			{
		   				case EMetaTableType.Unknown:
		   					return new Guid("2FDBF45A-033C-45F3-B849-731B6E1E9A21");
		   				case EMetaTableType.Combined:
		   					return new Guid("CE096112-923B-458F-894F-EF63D3E9B7E9");
		   				case EMetaTableType.Map:
		   					return new Guid("C01081A8-C90E-4697-AE94-78ACC9DCF0DD");
		   				case EMetaTableType.Object:
		   					return new Guid("CFDC76A8-3216-4C2F-A82A-36A6D46C15D5");
		   				case EMetaTableType.Schema:
		   					return new Guid("AB9DE38D-6E2B-408D-ACB0-69913233F6FA");
		   				case EMetaTableType.SchemaMap:
		   					return new Guid("EC7872F6-2672-4A1C-9E64-154CEC8EDB5C");
		   				case EMetaTableType.Second:
		   					return new Guid("9312A905-830E-4747-8794-04EF7B894C1F");
		   				case EMetaTableType.Test:
		   					return new Guid("0FF57603-1EE2-406A-AA4E-5F66A29554B7");
		   				case EMetaTableType.Type:
		   					return new Guid("E489B5CB-D861-4003-A79C-E917491DF1FD");
		   				case EMetaTableType.ChildObject:
		   					return new Guid("CB97E5FC-AC0F-4296-9CFD-E9BEADDAE79A");
		   				case EMetaTableType.Store:
		   					return new Guid("D9BDBA24-51D2-4287-BAD5-F9C639912A2B");
		   				// A value with no case here, such as a cast number that names no member,
		   				// returns Guid.Empty instead of throwing.
		   				default:
		   					return System.Guid.Empty;
		   			}
			}
	}
}
