/*
 * Report parameters form a tree: each IReportParameter enumerates its child parameters, has a
 * settable Parent and Index, and adds or removes children by variable, ID or name.
 * IReportParameters holds the root of that tree with a user description and the available styles,
 * and offers Update, Refresh, and string-based Copy and Paste, where Paste also takes a
 * ContextObjectIDManager.
 */
using System;
using System.Collections.Generic;

using AlnoLix.Tree;

using Torvodex.Olap.ObjectModel;
using QuateTo.ObjectModel;

using EltaNor.Common;
using EltaNor.OlapObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportParameter : IEnumerable<IReportParameter>
    {
        IContextObject Variable { get; set; }
        ReportParameterType Type { get; set; }

        IString Name { get; set; }
        IString Description { get; set; }

        ISharedMedium Icon { get; set; }
        bool UseDefaultValue { get; set; }

        IList LookUpList { get; set; }

        bool Fixed { get; set; }

        int ChildCount { get; }
        int ChildCountRecursive { get; }


        IReportParameter Parent { get; set; }

        int Index { get; set; }

        IReportParameter this[int index] { get; }
        IReportParameter this[ContextObjectID id] { get; }
        /// <summary>Returns the first child parameter with the given name or NULL</summary>
        IReportParameter this[string name] { get; }

        IReportParameter AddChild(IContextObject variable);
        IReportParameter AddChild(IContextObject variable, ReportParameterType type);

        void Remove(IReportParameter child);
        void Remove(IContextObject childVariable);
        void Remove(ContextObjectID childID);
        void Remove(string childName);
        void RemoveAll();
    }

    public interface IReportParameters
    {
        IString UserDescription { get; set; }

        /// <summary>
        /// RootParameter has no setter, so the tree is edited through the root's AddChild and
        /// Remove methods rather than by replacing the root.
        /// </summary>
        IReportParameter RootParameter { get; }

        IReportStyles AvailableStyles { get; }

        void Update();
        void Refresh();
        string Copy();
        void Paste(string xml, ContextObjectIDManager updater);
    }
}
