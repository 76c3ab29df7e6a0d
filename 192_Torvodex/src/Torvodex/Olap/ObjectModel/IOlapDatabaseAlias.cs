/*
 * Database alias for an OLAP source, giving its cubes, calculations and OLAP settings, plus an
 * IsOlap flag. FingerPrintChanged handlers receive CancelEventArgs, which has a Cancel flag they
 * can set.
 */
using System;

using EltaNor.Common;
using AlnoLix.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface IOlapDatabaseAlias
		:
		IDatabaseAlias
	{
		event EventHandler<System.ComponentModel.CancelEventArgs> FingerPrintChanged;
		Boolean IsOlap {get;}
		ICubes Cubes { get; }
		ICalculations Calculations { get; }
		EltaNor.OlapObjectModel.OlapSettings OlapSettings { get; }
	}
}
