/*
 * Refreshable OLAP object describing a member property through its .NET Type and its
 * MemberPropertyType.
 */
using System;
using EltaNor.DatabaseObjectModel;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
	public interface IMemberProperty : IOlapObject
	{
		Type DataType { get; }
		MemberPropertyType PropertyType { get; }
	}
}
