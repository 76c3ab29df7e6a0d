/*
 * OLAP alias settings extended with a settable measure-dimension name string.
 */
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
	public interface IMPCSettings : IOlapDatabaseAliasSettings
	{
		string MeasureDimension{get;set;}
	}
}
