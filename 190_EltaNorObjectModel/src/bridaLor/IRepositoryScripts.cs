/*
 * Collection of repository scripts that can be enumerated or looked up by position, by Guid or by
 * name. Two Add overloads differ only in whether a ScriptLanguage is passed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using AlnoLix.ObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IRepositoryScripts : IEnumerable<IRepositoryScript>
    {
        int Count { get; }
        CollectionPermissionAccess Permission { get; }

        IRepositoryScript this[int index] { get; }
        IRepositoryScript this[Guid id] { get; }
        IRepositoryScript this[string name] { get; }

        IRepositoryScript Add(ScriptType type, string name);
        IRepositoryScript Add(ScriptType type, string name, ScriptLanguage language);
        /// <summary>
        /// Refresh reports success as a bool, while the Refreshed event lets listeners react to it.
        /// </summary>
        bool Refresh();

        event EventHandler<RepositoryScriptEventArgs> Added;
        event EventHandler<EventArgs> Refreshed;
    }
}
