/*
 * Value tagged with an export-service data type and a caption. It can be read as an int, decimal,
 * text, boolean, DateTime or hierarchy node, and it redeclares ToString.
 */
using System;

namespace Torvodex.Olap.ObjectModel
{
	public interface ITypedValue
	{
		ExportServiceDataType Type { get; }
		string Caption { get;}
		int IntValue { get; }
		decimal DecimalValue { get; }
		string TextValue { get; }
		bool BooleanValue { get; }
		DateTime DateTimeValue { get; }
		IMDMHierarchyNode HierarchyValue { get; }
		string ToString();
	}
}
