/*
 * One object of a report context: a name, its context object, a list with picked members, a
 * selection and a local list definition, plus a Changed event. Inherited is read-only, and
 * CreateLocalListName returns a name string.
 */
using System;
using System.Collections.Generic;

using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;

using EltaNor.Common;
using EltaNor.OlapObjectModel;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IReportObject
    {
        IReportContext Parent { get; }

        string Name { get; set; }

        IContextObject ContextObject { get; }

        bool Inherited { get; }

        IList List { get; set; }

        IPickedMembers PickedMembers { get; }

        string Selection { get; set; }

        string LocalListDefinition { get; set; }

        string CreateLocalListName();

        event EventHandler<ReportObjectChangedEventArgs> Changed;
    }
}
