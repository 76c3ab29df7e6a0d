/*
 * One SAP variable of a cube: names, description, a mandatory flag, its owning alias and cube, and
 * a settable IVariable.
 */
using EltaNor.Common;
using EltaNor.DatabaseObjectModel;
using AlnoLix.ObjectModel;
using QuateTo.ObjectModel;

namespace Torvodex.Olap.ObjectModel
{
	public interface ISapVariable
	{
		string UniqueName { get;}
		string Name { get;}
		string Description { get;}
		bool Mandatory { get;}

		ISapDatabaseAlias Parent { get;}
		ICube Cube { get;}

		IVariable Variable { get;set;}
	}

}
