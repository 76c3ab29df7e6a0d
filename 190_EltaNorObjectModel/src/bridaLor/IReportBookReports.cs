using System;
using System.Collections.Generic;
using System.Collections;
using EltaNor.Common;


namespace EltaNor.ObjectModel.bridaLor
{
    /// <summary> Access to the book reports linked to the client objects </summary>
    public interface IReportBookReports : IEnumerable<IBookReport>
    {
        /// <summary>
        /// Book reports linked to this object, looked up by index, guid or unique name.
        /// </summary>
        int Count { get; }
        /// <summary>Returns the book report at the given index</summary>
        IBookReport this[int index] { get; }

        /// <summary>Returns the book report with the given guid</summary>
        IBookReport this[Guid bookGuid] { get; }
        /// <summary>Returns the book report with the given unique name</summary>
        IBookReport this[string bookUniqueName] { get; }

        /// <summary>
        /// Returns whether the refresh succeeded.
        /// </summary>
        bool Refresh();
    }
}
