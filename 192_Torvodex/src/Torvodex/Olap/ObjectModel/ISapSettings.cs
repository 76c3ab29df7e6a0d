/*
 * OLAP alias settings extended with an int language identifier.
 */
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface ISapSettings : IOlapDatabaseAliasSettings
	{
		int LanguageIdentifier{get;set;}
	}
}
