/*
 * Describes a history table entry with its name, enabled flag and two int counts.
 */
using System;
namespace AlnoLix.ServerAPI.Database
{
	public interface IObjectHistoryInfo
	{
		Guid Id{get;set;}
		string Name{get;set;}
		bool Enabled{get;set;}
		int CountAll{get;set;}
		int CountDate{get;set;}
		string TableName{get;set;}
	}
}
