/*
 * Extends IBasePanel with an axis type, a read-only cube and two settable suppression flags.
 */
using System;
using Torvodex.Olap.ObjectModel;
using EltaNor.ViewExecutor.ViewObjectModel;

namespace EltaNor.ObjectProperties
{
	public interface IAxisPanel: IBasePanel
	{
		AxisType Type{ get; }
		bool NullSuppression{ get;set; }
		bool ZeroSuppression{ get;set; }
		ICube Cube{ get; }
	}
}
