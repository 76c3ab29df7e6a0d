/*
 * Declares settable name, description, version and stamp strings describing a database.
 */
using System;
namespace AlnoLix.ServerAPI.Database
{
	public interface IDatabaseInfo
	{
		string Name{get;set;}
		string Description{get;set;}
		string Version{get;set;}
		string Stamp{get;set;}
	}
}
