/*
 * Describes one kind of database provider, identified by a DatabaseAliasType, for the OLAP
 * subsystem. The constructor classifies the type as ODBO or not. ID, name and ProviderType are
 * derived from the type on each call. The supported authentication types are read from the project
 * root's provider tree and cached once that read succeeds.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AlnoLix.Tree;
using EltaNor.DatabaseInterfaces;
using EltaNor.OlapObjectModel;

namespace Torvodex.Olap.ObjectModel
{
    internal class DatabaseProviderEx : IDatabaseProvider
    {
        private readonly OlapSubSystem parent;
        private readonly DatabaseAliasType type;
        private readonly bool isODBO;
        /// <summary>
        /// Null until SupportedAuthentications first finds this provider in the root tree.
        /// </summary>
        private List<AuthenticationType> supportedAuthentications;

        public DatabaseProviderEx(OlapSubSystem _parent, DatabaseAliasType _type)
        {
            parent = _parent;
            type = _type;

            // Types outside both groups, such as Unknown, leave isODBO at its default of false.
            switch (type)
            {
                case DatabaseAliasType.AS:
                case DatabaseAliasType.Alea:
                case DatabaseAliasType.Sap:
                case DatabaseAliasType.TM1:
                case DatabaseAliasType.MPC:
                    isODBO = true; break;

                case DatabaseAliasType.Relational:
                case DatabaseAliasType.DataLink:
                case DatabaseAliasType.BIS:
                    isODBO = false; break;
            }
        }
        public Guid ID { get { return type.Identification(); } }
        public DatabaseAliasType Type { get { return type; } }

        public bool IsODBO { get { return isODBO; } }
        public string Name { get { return type.Caption(); } }

        public List<AuthenticationType> SupportedAuthentications
        {
            get
            {
                if (supportedAuthentications == null)
                {
                    // Walks from the subsystem to its project and takes the tree root, where
                    // providers are keyed by the same identification Guid that ID returns.
                    Root root = (parent.Parent as Project).Root();
                    AlnoLix.Tree.DatabaseProvider rootProvider = root.DatabaseProviders[type.Identification()];
                    // When the root has no entry for this type the cache stays null, the getter
                    // returns null, and the lookup repeats on the next call.
                    if (rootProvider != null)
                    {
                        supportedAuthentications = new List<AuthenticationType>();

                        foreach (DatabaseProviderAuthentication rootAuthentication in rootProvider.DatabaseProviderAuthentications)
                            supportedAuthentications.Add(ConvertAuthenticationType(rootAuthentication.DatabaseAuthenticationTypeID));
                    }
                }
                return supportedAuthentications;
            }
        }

        public override string ToString()
        {
            return type.Caption();
        }

        #region ODBO

        public ProviderType ProviderType
        {
            get
            {
                // Maps each alias type to the provider type of the same name; any other value
                // becomes ProviderType.Unknown.
                switch (type)
                {
                    case DatabaseAliasType.Alea: return ProviderType.Alea;
                    case DatabaseAliasType.AS: return ProviderType.AS;
                    case DatabaseAliasType.BIS: return ProviderType.BIS;
                    case DatabaseAliasType.DataLink: return ProviderType.DataLink;
                    case DatabaseAliasType.MPC: return ProviderType.MPC;
                    case DatabaseAliasType.Relational: return ProviderType.Relational;
                    case DatabaseAliasType.Sap: return ProviderType.Sap;
                    case DatabaseAliasType.TM1: return ProviderType.TM1;
                    default: return ProviderType.Unknown;
                }
            }
        }

        #endregion ODBO

        #region Static

        public static AuthenticationType ConvertAuthenticationType(Guid id)
        {
            // Scans every AuthenticationType value for the one whose identification equals id;
            // with no match FirstOrDefault gives the enum's default value rather than throwing.
            return Enum.GetValues(typeof(AuthenticationType)).Cast<AuthenticationType>().FirstOrDefault(type => type.Identification() == id);
        }

        #endregion Static
    }
}
