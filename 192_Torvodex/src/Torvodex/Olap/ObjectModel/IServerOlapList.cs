/*
 * OLAP list that also returns a child count for each string key and renders its MDX in a chosen
 * format, with variables optionally calculated.
 */
using System.Collections.Generic;
using QuaneRa.Executor.ListToMdx;
using EltaNor.DatabaseObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface IServerOlapList : IOlapList
	{
		Dictionary<string, int> GetRealChildrenCardinality();
		string GetMDXStatement(MdxFormat mdxFormat, bool calculateVariables);
	}
}
