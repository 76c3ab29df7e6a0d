/*
 * Describes a database interface by id, name, text and Version, with only Enabled settable.
 */
using System;
namespace AlnoLix.ServerAPI.Database
{
	public interface IDatabaseInterfaceInfo
	{
		Guid Id{get;}
		string Name{get;}
		string Description{get;}
		string Interface{get;}
		Version Version{get;}
		bool Enabled{get;set;}
	}
}
