/*
 * Translates each EMetaTableType member to a fixed ObjectId and back. Id is an extension method
 * that switches on the enum value and returns the matching static field. The internal Convert
 * compares an incoming id against the same fields one by one. Because both directions read the
 * same eleven fields, the pair stays consistent as long as each member keeps exactly one field.
 */
using System;
using System.Xml.Serialization;

using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Metadata.Objects
{
	/// <summary>
	/// Represents an extender for the ZalneZa.Repository.Metadata.Objects.EMetaTableType.
	/// </summary>
	public static class ExtenderEMetaTableType
	{
		/// <summary>
		/// The eleven fields are created once in the static initializer. Inside this class the
		/// names Object and Type refer to these fields, not to System.Object or System.Type.
		/// </summary>
		private static readonly ZalneZa.Common.ObjectId Unknown = new ZalneZa.Common.ObjectId("2fdbf45a-033c-45f3-b849-731b6e1e9a21");
		private static readonly ZalneZa.Common.ObjectId Combined = new ZalneZa.Common.ObjectId("ce096112-923b-458f-894f-ef63d3e9b7e9");
		private static readonly ZalneZa.Common.ObjectId Map = new ZalneZa.Common.ObjectId("c01081a8-c90e-4697-ae94-78acc9dcf0dd");
		private static readonly ZalneZa.Common.ObjectId Object = new ZalneZa.Common.ObjectId("cfdc76a8-3216-4c2f-a82a-36a6d46c15d5");
		private static readonly ZalneZa.Common.ObjectId Schema = new ZalneZa.Common.ObjectId("ab9de38d-6e2b-408d-acb0-69913233f6fa");
		private static readonly ZalneZa.Common.ObjectId SchemaMap = new ZalneZa.Common.ObjectId("ec7872f6-2672-4a1c-9e64-154cec8edb5c");
		private static readonly ZalneZa.Common.ObjectId Second = new ZalneZa.Common.ObjectId("9312a905-830e-4747-8794-04ef7b894c1f");
		private static readonly ZalneZa.Common.ObjectId Test = new ZalneZa.Common.ObjectId("0ff57603-1ee2-406a-aa4e-5f66a29554b7");
		private static readonly ZalneZa.Common.ObjectId Type = new ZalneZa.Common.ObjectId("e489b5cb-d861-4003-a79c-e917491df1fd");
		private static readonly ZalneZa.Common.ObjectId ChildObject = new ZalneZa.Common.ObjectId("cb97e5fc-ac0f-4296-9cfd-e9beaddae79a");
		private static readonly ZalneZa.Common.ObjectId Store = new ZalneZa.Common.ObjectId("d9bdba24-51d2-4287-bad5-f9c639912a2b");
		
		/// <summary>
		/// Returns the Id of the ZalneZa.Repository.Metadata.Objects.EMetaTableType.
		/// </summary>
		/// <param name="type">the ZalneZa.Repository.Metadata.Objects.EMetaTableType.</param>
		/// <returns>ZalneZa.Common.ObjectId.</returns>
		public static ZalneZa.Common.ObjectId Id(this EMetaTableType type)
		{
			// An enum value outside the eleven listed cases, such as an integer cast to
			// EMetaTableType, falls to default and yields null rather than an id.
			switch (type)
			{
				case EMetaTableType.Unknown:
					return Unknown;
				case EMetaTableType.Combined:
					return Combined;
				case EMetaTableType.Map:
					return Map;
				case EMetaTableType.Object:
					return Object;
				case EMetaTableType.Schema:
					return Schema;
				case EMetaTableType.SchemaMap:
					return SchemaMap;
				case EMetaTableType.Second:
					return Second;
				case EMetaTableType.Test:
					return Test;
				case EMetaTableType.Type:
					return Type;
				case EMetaTableType.ChildObject:
					return ChildObject;
				case EMetaTableType.Store:
					return Store;
				default:
					return null;
			}
		}
		
		/// <summary>
		/// Checks run in field order and the first match wins; for example, passing the Map field's
		/// id returns EMetaTableType.Map at the third check.
		/// </summary>
		internal static EMetaTableType Convert(ZalneZa.Common.ObjectId id)
		{
			if (id == Unknown) {return EMetaTableType.Unknown;}
			if (id == Combined) {return EMetaTableType.Combined;}
			if (id == Map) {return EMetaTableType.Map;}
			if (id == Object) {return EMetaTableType.Object;}
			if (id == Schema) {return EMetaTableType.Schema;}
			if (id == SchemaMap) {return EMetaTableType.SchemaMap;}
			if (id == Second) {return EMetaTableType.Second;}
			if (id == Test) {return EMetaTableType.Test;}
			if (id == Type) {return EMetaTableType.Type;}
			if (id == ChildObject) {return EMetaTableType.ChildObject;}
			if (id == Store) {return EMetaTableType.Store;}
			// Any id that matches no field ends here, so a foreign id and the Unknown id both come
			// back as EMetaTableType.Unknown.
			return EMetaTableType.Unknown;
		}
	}
}
