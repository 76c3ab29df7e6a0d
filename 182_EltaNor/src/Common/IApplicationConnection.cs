/*
 * Declares one session against a reporting services connection, created by the IApplicationContext
 * held in Parent. It exposes the project and report catalog, and the common, OLAP and reporting
 * subsystem objects. Logon, Logout and LogonForConversion each report a bool result.
 */
using System;
using AlnoLix.ObjectModel;
using EltaNor.ObjectModel;
using Torvodex.Olap.ObjectModel;
using QuateTo.ObjectModel;

namespace EltaNor.Common
{
    public interface IApplicationConnection
    {
        string                  Name            { get; }

        IApplicationContext     Parent          { get; }

        // The reporting services connection
        ICOSConnection          Connection      { get; }

        // The project containing reporting catalog
        IProject                Project         { get; }

        // The reporting catalog itself
        IReportCatalog          ReportCatalog   { get; }

        bool                    IsClosed        { get; }


        // subsystems

        ICommonSubSystem CommonSubSystem
        {
            get;
        }

        IOlapSubSystem OlapSubSystem
        {
            get;
        }

        IReportingSubSystem ReportingSubSystem
        {
            get;
        }

        // Operations

        bool Logon(Guid projectID, Guid catalogID);
        /// <summary>
        /// The Logon overloads name the project and catalog in three ways: by Guid IDs, by names,
        /// or by the objects themselves.
        /// </summary>
        bool Logon(string projectName, string catalogName);
        bool Logon(IProject project, IReportCatalog catalog);
        bool LogonForConversion(IProject project, IReportCatalog catalog);

        bool Logout();

        /// <summary>
        /// A callback is registered per SubSystemType value.
        /// </summary>
        void SetSubSystemCallback(SubSystemType type, ISubSystemCallback callback);
    }
}
