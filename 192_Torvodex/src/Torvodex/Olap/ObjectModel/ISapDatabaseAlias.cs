/*
 * OLAP alias for SAP sources that returns the SAP variables of a given cube.
 */
using EltaNor.DatabaseObjectModel;
using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface ISapDatabaseAlias : IOlapDatabaseAlias
	{
		ISapVariables GetSapVariables(ICube cube);
	}
}
