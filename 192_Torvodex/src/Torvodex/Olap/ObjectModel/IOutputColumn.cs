/*
 * Named output column with its export-service data type.
 */
using System;

namespace Torvodex.Olap.ObjectModel
{
	public interface IOutputColumn : INamedObject
	{
		ExportServiceDataType Type { get; }
	}
}
