/*
 * Makes sure a project holds a DatabaseProviderType for every entry of
 * DatabaseProviderTypeDescription.All. Initialize looks up one database provider from the root by
 * a fixed Guid. It passes that provider, with each description's name, caption and description, to
 * GetOrCreateDatabaseProviderType, which reuses a type found by name or adds and checks in a new
 * one.
 */
using System;

using AlnoLix.Info.Collections;
using AlnoLix.Tools;
using System.Security.Principal;
using ZalneZa.Common;
using ZalneZa.Common.Logging;
using ZalneZa.Common.DataSource;
using ZalneZa.Common.Service.MethodCalls;
using ZalneZa.Common.Service.Contracts.MirrorSpace;
using ZalneZa.Common.Application;
using ZalneZa.Common.ComputerInteraction;

using ZalneZassSecurity.WebServices.TM.Requests.PMT;
using ZalneZassSecurity.WebServices.TM;

namespace AlnoLix.Tree
{
    class ProjectInit
    {
        private Project _project;
        private bool _throwException;

        public ProjectInit(Project project, bool throwException)
        {
            this._project = project;
            this._throwException = throwException;
        }

        public bool Initialize()
        {
            // A null or invalid project returns false before anything is read.
            if (this._project == null || !_project.IsValid)
            {
                return false;
            }

            DatabaseProvider pStar = _project.Root().DatabaseProviders[new System.Guid("24124297-F06B-48E8-9BB5-E75CF894C77D")];
            foreach (DatabaseProviderTypeDescription provider in DatabaseProviderTypeDescription.All)
            {
                GetOrCreateDatabaseProviderType(pStar, provider.Name, provider.Caption, provider.Description);
            }
            return true;
        }

        private DatabaseProviderType GetOrCreateDatabaseProviderType(DatabaseProvider provider, string name, string caption, string description)
        {
            DatabaseProviderType retVal = null;
            // A type found by name is returned unchanged; its provider, caption and description
            // are not updated.
            if (_project.DatabaseProviderTypes.ContainsName(name))
            {
                retVal = _project.DatabaseProviderTypes[name];
            }
            else
            {
                retVal = _project.DatabaseProviderTypes.Add();
                retVal.DatabaseProvider = provider;
                retVal.Name = name;
                retVal.Caption = caption;
                retVal.Description = description;

                // Each new type is checked in at once, using the flag given to the constructor.
                retVal.Checkin(_throwException);
            }

            return retVal;
        }
    }
}
