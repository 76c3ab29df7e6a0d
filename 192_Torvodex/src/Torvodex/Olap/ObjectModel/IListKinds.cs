/*
 * Interfaces that combine a scope, global (project) or local (report), with a list kind, so a
 * list's type states both where it lives and what it is built from. They declare no members of
 * their own. No local form of IGlobalOlapList exists, so a local OLAP list is always either a
 * server list or a client list.
 */
namespace Torvodex.Olap.ObjectModel
{
	/// <summary>
	/// The kinds of project (global) and report (local) lists, by the list they are.
	/// </summary>
	public interface IGlobalOlapList : IGlobalList, IOlapList { }
	/// <summary>
	/// Both global OLAP kinds derive from IGlobalOlapList, so a caller can handle server and client
	/// lists together as global OLAP lists.
	/// </summary>
	public interface IGlobalServerOlapList : IGlobalOlapList, IServerOlapList { }
	public interface IGlobalClientOlapList : IGlobalOlapList, IClientOlapList { }
	public interface IGlobalStringList : IGlobalList, IStringList { }
	public interface IGlobalRelationalList : IGlobalList, IRelationalList { }
	public interface IGlobalDataLinkList : IGlobalList, IDataLinkList { }
	public interface IGlobalBISList : IGlobalList, IBISList { }

	public interface ILocalServerOlapList : ILocalList, IServerOlapList { }
	public interface ILocalClientOlapList : ILocalList, IClientOlapList { }
	public interface ILocalStringList : ILocalList, IStringList { }
	public interface ILocalRelationalList : ILocalList, IRelationalList { }
	public interface ILocalDataLinkList : ILocalList, IDataLinkList { }
	public interface ILocalBISList : ILocalList, IBISList { }
}
