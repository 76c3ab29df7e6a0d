/*
 * A script stored in the repository: its kind, name, language and code text, with check-out,
 * check-in and undo-check-out calls that each return a bool.
 */
using System;
using EltaNor.Common;
using AlnoLix.ObjectModel;
using System.Diagnostics.CodeAnalysis;

namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary>
    /// Undefined and Unknown are the zero members, so they are the default values of ScriptType and
    /// ScriptLanguage.
    /// </summary>
    public enum ScriptType
    {
        Undefined = 0,

        Application = 1,

        UserDefined = 2,

        TLBScript = 3,

        ReportView = 4,

        DefinitionView = 5,
    }

    public enum ScriptLanguage
    {
        Unknown = 0,

        VBScript = 1,

        JScript = 2,
    }

    public interface IScript : IRepositoryObject, IRepositoryObjectServiceProvider
    {
        ScriptType Type { get; }
        string Name { get; set; }
        ScriptLanguage Language { get; set; }
        string Code { get; set; }

        bool CheckOut();
        bool CheckIn();
        bool UndoCheckOut();
    }
}
