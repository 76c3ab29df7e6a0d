/*
 * Alias settings with a settable admin server location string.
 */
using AlnoLix.ObjectModel;
using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
	public interface ITM1Settings
		:
		IDatabaseAliasSettings
	{
		string AdminServerLocation{get;set;}
	}
}
