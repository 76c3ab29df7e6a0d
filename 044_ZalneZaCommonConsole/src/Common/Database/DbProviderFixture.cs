/*
 * Declares which command-line arguments a database job must or may take, depending on which
 * database provider the job targets. Each nested fixture first uses Fill to put its argument IDs
 * into the mandatory or optional collection. Adjust then reads the provider chosen on the command
 * line and removes the IDs that do not apply to it. The nested static classes Oracle, SqlServer,
 * PostgreSql and Shared each expose one instance of every fixture. Most of those instances are
 * marked obsolete in favour of generic database name, create-mode and user arguments.
 */
using System;
using ZalneZa.Common.Console.Arguments.Database;
using ZalneZa.Common.Console.Help;
using ZalneZa.Common.Console.Help.TextUnits;
using ZalneZa.Common.Database;

namespace ZalneZa.Common.Console.Common.Database
{
    public abstract class DbProviderFixture : ArgumentFixture
    {
        /// <summary>
        /// The provider given by DbProviderArg, or null when no job arguments are set or the
        /// argument is absent. Every provider check below needs both HasValue and a mismatch before
        /// it removes anything, so with no provider the arguments Fill added all stay in place.
        /// </summary>
        protected ProviderType? Provider
        {
            get
            {
                ProviderType? retVal = null;
                // The null check on JobArguments runs first, so reading Provider before arguments
                // are attached yields null instead of failing.
                if (JobArguments != null && JobArguments.IsPresent(DbProviderArg.ID))
                {
                    // Only the first value of the provider argument counts; any further values are
                    // ignored here.
                    retVal = JobArguments.GetArgument<DbProviderArg>().FirstItem;
                }
                return retVal;
            }
        }

        /// <summary>
        /// Each field is built once by the static initializer, so every job that uses a field
        /// shares the same fixture instance.
        /// </summary>
        public static class Oracle
        {
            [Obsolete("Use Shared.SystemUser")]
            public static ArgumentFixture SysDbaUser = new OracleSysDbaUserImpl();

            [Obsolete("Use Shared.SchemaUser")]
            public static ArgumentFixture TablespaceUser = new OracleTablespaceUserImpl();

            [Obsolete("Use Shared.SchemaAndSystemUsers")]
            public static ArgumentFixture TablespaceUserAndUserId = new OracleTablespaceUserAndUserIdImpl();

            [Obsolete("Use argument DbDatabaseNameArg")]
            public static ArgumentFixture TablespaceName = new OracleTablespaceNameImpl();
        }

        public static class SqlServer
        {
            [Obsolete("Use argument DbDatabaseNameArg")]
            public static ArgumentFixture DbCatalog = new SqlServerDbCatalogImpl();

            [Obsolete("Use Collation")]
            public static ArgumentFixture CaseSensitiveDb = new SqlServerCaseSensitiveDbImpl();

            /// <summary>
            /// The only SQL Server fixture here without an obsolete mark; it offers the collation
            /// argument as optional.
            /// </summary>
            public static ArgumentFixture Collation = new SqlServerCollationImpl();
        }

        public static class PostgreSql
        {
            [Obsolete("Use Shared.SchemaUser")]
            public static ArgumentFixture RoleUser = new PostgreSqlRoleUserImpl();

            [Obsolete("Use Shared.SchemaAndSystemUsers")]
            public static ArgumentFixture RoleUserAndUserId = new PostgreSqlRoleUserAndUserIdImpl();
        }

        /// <summary>
        /// Provider-neutral fixtures. SchemaAndSystemUsers, SchemaUser and SystemUser replace the
        /// generic user and password arguments with role-specific ones.
        /// </summary>
        public static class Shared
        {
            [Obsolete("Use argument DbDatabaseNameArg")]
            public static ArgumentFixture InitCatalogAndTablespace = new InitCatalogAndTablespaceImpl();

            [Obsolete("Use argument DbDatabaseNameArg")]
            public static ArgumentFixture DbCatalogAndTablespace = new DbCatalogAndTablespaceImpl(true);

            [Obsolete("Use argument DbDatabaseNameArg")]
            public static ArgumentFixture DbCatalogAndTablespaceOptional = new DbCatalogAndTablespaceImpl(false);

            [Obsolete("Use argument DbCreateModeArg")]
            public static ArgumentFixture UseOrDropExisting = new UseOrDropExistingImpl();

            public static ArgumentFixture SchemaAndSystemUsers = new SchemaAndSystemUsersImpl();

            public static ArgumentFixture SchemaUser = new SchemaUserImpl();

            public static ArgumentFixture SystemUser = new SystemUserImpl();
        }

        [Obsolete]
        private sealed class SqlServerDbCatalogImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                // The catalog replaces the initial-catalog argument. InitCatalogAndTablespaceImpl
                // does the opposite, so combining the two leaves whichever Fill ran last in
                // effect.
                mandatoryArgs.Add(DbCatalogArg.ID);
                mandatoryArgs.Remove(DbInitCatalogArg.ID);
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                        IArgumentCollection optionalArgs)
            {
                // Example: with Provider = Oracle the catalog stops being mandatory. With Provider
                // = SqlServer or no provider given, it stays mandatory.
                if (Provider.HasValue && (Provider != ProviderType.SqlServer))
                {
                    mandatoryArgs.Remove(DbCatalogArg.ID);
                }
            }
        }

        [Obsolete]
        private sealed class SqlServerCaseSensitiveDbImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                optionalArgs.Add(CaseSensitiveDatabaseArg.ID);
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                        IArgumentCollection optionalArgs)
            {
                if (Provider.HasValue && (Provider != ProviderType.SqlServer))
                {
                    optionalArgs.Remove(CaseSensitiveDatabaseArg.ID);
                }
            }
        }

        private sealed class SqlServerCollationImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                optionalArgs.Add(DbCollationArg.ID);
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                        IArgumentCollection optionalArgs)
            {
                if (Provider.HasValue && (Provider != ProviderType.SqlServer))
                {
                    optionalArgs.Remove(DbCollationArg.ID);
                }
            }
        }

        [Obsolete]
        private sealed class OracleSysDbaUserImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                // The user name and its password are added as a pair and are also removed as a
                // pair in Adjust.
                mandatoryArgs.AddRange(new[] {SysDbaUserArg.ID, SysDbaPasswordArg.ID});
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                // A non-Oracle provider drops the pair. An Oracle provider, or no provider at all,
                // takes the else branch.
                if (Provider.HasValue && (Provider != ProviderType.Oracle))
                {
                    mandatoryArgs.RemoveRange(new[] {SysDbaUserArg.ID, SysDbaPasswordArg.ID});
                }
                else
                {
                    // Unlike the other Oracle and PostgreSQL user fixtures, this branch adds the
                    // generic user and password as mandatory instead of removing them.
                    mandatoryArgs.AddRange(new[] {DbUserArg.ID, DbPasswordArg.ID});
                }
            }
        }

        [Obsolete]
        private sealed class OracleTablespaceUserImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                mandatoryArgs.AddRange(new[] {TablespaceUserArg.ID, TablespacePasswordArg.ID});
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                if (Provider.HasValue && (Provider != ProviderType.Oracle))
                {
                    mandatoryArgs.RemoveRange(new[] {TablespaceUserArg.ID, TablespacePasswordArg.ID});
                }
                else
                {
                    // For Oracle or no provider, the tablespace user takes the place of the
                    // generic user and password. Those two are removed from the mandatory set.
                    mandatoryArgs.RemoveRange(new[] {DbUserArg.ID, DbPasswordArg.ID});
                }
            }
        }

        [Obsolete]
        private sealed class OracleTablespaceUserAndUserIdImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                mandatoryArgs.AddRange(new[] {TablespaceUserArg.ID, TablespacePasswordArg.ID});
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                // Only the provider mismatch is handled here. The generic user and password are
                // left untouched, so for Oracle both credential pairs stay mandatory.
                if (Provider.HasValue && (Provider != ProviderType.Oracle))
                {
                    mandatoryArgs.RemoveRange(new[] {TablespaceUserArg.ID, TablespacePasswordArg.ID});
                }
            }
        }

        [Obsolete]
        private sealed class OracleTablespaceNameImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                mandatoryArgs.Add(TablespaceNameArg.ID);
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                        IArgumentCollection optionalArgs)
            {
                // With Provider = SqlServer or PostgreSql the tablespace name is dropped. With
                // Oracle or no provider it remains mandatory.
                if (Provider.HasValue && (Provider != ProviderType.Oracle))
                {
                    mandatoryArgs.Remove(TablespaceNameArg.ID);
                }
            }
        }

        [Obsolete]
        private sealed class PostgreSqlRoleUserImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                mandatoryArgs.AddRange(new[] {PostgresRoleUserArg.ID, PostgresRolePasswordArg.ID});
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                // Mirrors OracleTablespaceUserImpl: a mismatch drops the role credentials,
                // otherwise the generic credentials are dropped.
                if (Provider.HasValue && (Provider != ProviderType.PostgreSql))
                {
                    mandatoryArgs.RemoveRange(new[] {PostgresRoleUserArg.ID, PostgresRolePasswordArg.ID});
                }
                else
                {
                    mandatoryArgs.RemoveRange(new[] {DbUserArg.ID, DbPasswordArg.ID});
                }
            }
        }

        [Obsolete]
        private sealed class PostgreSqlRoleUserAndUserIdImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                mandatoryArgs.AddRange(new[] {PostgresRoleUserArg.ID, PostgresRolePasswordArg.ID});
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                // Only the mismatch is handled, so for PostgreSQL the generic user and password
                // stay mandatory next to the role credentials.
                if (Provider.HasValue && (Provider != ProviderType.PostgreSql))
                {
                    mandatoryArgs.RemoveRange(new[] {PostgresRoleUserArg.ID, PostgresRolePasswordArg.ID});
                }
            }
        }

        [Obsolete]
        private sealed class InitCatalogAndTablespaceImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                mandatoryArgs.AddRange(new[] {DbInitCatalogArg.ID, TablespaceNameArg.ID});
                // The initial catalog replaces the catalog argument in the mandatory set.
                mandatoryArgs.Remove(DbCatalogArg.ID);
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                        IArgumentCollection optionalArgs)
            {
                // The two checks are independent, so each provider keeps at most one of the two
                // arguments. Example: SqlServer removes the tablespace name and keeps the initial
                // catalog, Oracle does the reverse, and PostgreSql removes both. With no provider,
                // both stay.
                if (Provider.HasValue && (Provider != ProviderType.Oracle))
                {
                    mandatoryArgs.Remove(TablespaceNameArg.ID);
                }
                if (Provider.HasValue && (Provider != ProviderType.SqlServer))
                {
                    mandatoryArgs.Remove(DbInitCatalogArg.ID);
                }
            }
        }

        [Obsolete]
        private sealed class DbCatalogAndTablespaceImpl : DbProviderFixture
        {
            /// <summary>
            /// Set once at construction, this flag decides which collection both Fill and Adjust
            /// work on.
            /// </summary>
            private readonly bool _modifyMandatoryCollection;

            internal DbCatalogAndTablespaceImpl(bool modifyMandatoryCollection)
            {
                _modifyMandatoryCollection = modifyMandatoryCollection;
            }

            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                IArgumentCollection argCol = _modifyMandatoryCollection ? mandatoryArgs : optionalArgs;
                argCol.AddRange(new[] {DbCatalogArg.ID, TablespaceNameArg.ID});
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                        IArgumentCollection optionalArgs)
            {
                // Adjust must pick the same collection as Fill did, or its removals would target a
                // collection that never received these IDs.
                IArgumentCollection argCol = _modifyMandatoryCollection ? mandatoryArgs : optionalArgs;

                if (Provider.HasValue && (Provider != ProviderType.Oracle))
                {
                    argCol.Remove(TablespaceNameArg.ID);
                }
                // The catalog is kept for both SQL Server and PostgreSQL. Example: Oracle removes
                // the catalog and keeps the tablespace name, SqlServer keeps the catalog and
                // removes the tablespace name, and no provider keeps both.
                if (Provider.HasValue && ((Provider != ProviderType.SqlServer) && Provider != ProviderType.PostgreSql))
                {
                    argCol.Remove(DbCatalogArg.ID);
                }
            }
        }

        [Obsolete]
        private sealed class UseOrDropExistingImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                optionalArgs.AddRange(new[] {UseExistingArg.ID, DropExistingArg.ID});
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs,
                                        IArgumentCollection optionalArgs)
            {
                // The use flag is checked first. If it is present the drop flag is withdrawn, if
                // only the drop flag is present the use flag is withdrawn, and if neither is
                // present both stay optional.
                if (JobArguments.IsPresent(UseExistingArg.ID))
                {
                    optionalArgs.Remove(DropExistingArg.ID);
                }
                else if (JobArguments.IsPresent(DropExistingArg.ID))
                {
                    optionalArgs.Remove(UseExistingArg.ID);
                }
            }

            public override void BuildHelp(IJobDocument jobdoc)
            {
                base.BuildHelp(jobdoc);

                // Adds a help note built from text pieces and argument references; the base help
                // is written first.
                jobdoc.Notes.Add(new TextUnit[] {new TextUnit("Only one of "), new ArgUnit(UseExistingArg.ID, false),
                                 new TextUnit(" and "), new ArgUnit(DropExistingArg.ID, false), new TextUnit(" can be used.")});
            }
        }

        private sealed class SchemaAndSystemUsersImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                // The base Fill runs before the additions, so the removal that follows also covers
                // any generic credentials it may have added.
                base.Fill(mandatoryArgs, optionalArgs);

                // Each role gets a name, password and security-mode argument. The security
                // arguments start as mandatory and Adjust decides whether they stay that way.
                mandatoryArgs.AddRange(new[]
                    {
                        DbSchemaUserNameArg.ID,
                        DbSchemaUserPasswordArg.ID,
                        DbSchemaUserSecurityArg.ID,
                    });
                mandatoryArgs.AddRange(new[]
                    {
                        DbSystemUserNameArg.ID,
                        DbSystemUserPasswordArg.ID,
                        DbSystemUserSecurityArg.ID,
                    });
                // The role-specific arguments replace the generic user, password and
                // integrated-security arguments.
                mandatoryArgs.RemoveRange(new[] { DbUserArg.ID, DbPasswordArg.ID, IntegratedSecurityArg.ID });
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                base.Adjust(argumentRegistry, mandatoryArgs, optionalArgs);

                // Each role is resolved on its own. Example: SSPI for the schema user and no
                // security value for the system user keeps the schema security argument mandatory
                // and drops the schema name and password. The system user's name and password stay
                // mandatory, and its security argument becomes optional.
                AdjustSecurity(argumentRegistry, mandatoryArgs, optionalArgs, DbSchemaUserSecurityArg.ID, DbSchemaUserNameArg.ID, DbSchemaUserPasswordArg.ID);
                AdjustSecurity(argumentRegistry, mandatoryArgs, optionalArgs, DbSystemUserSecurityArg.ID, DbSystemUserNameArg.ID, DbSystemUserPasswordArg.ID);
            }

            /// <summary>
            /// Decides between integrated login and explicit credentials for one role. Only a
            /// present security argument whose first value is Sspi counts as integrated. It is read
            /// from the registry passed in, not from JobArguments.
            /// </summary>
            internal static void AdjustSecurity(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs, ArgId sspi, ArgId user, ArgId password)
            {
                bool sspiFound = false;
                Argument arg;
                // Presence is checked before the lookup, so an argument that is known but not
                // given on the command line is treated as no SSPI.
                if (argumentRegistry.IsPresent(sspi) && argumentRegistry.TryGetArgument(sspi, out arg))
                {
                    var sspiArg = (DbUserSecurityArgument)arg;
                    if (sspiArg.FirstItem == DbSecurity.Sspi)
                    {
                        sspiFound = true;
                        // With SSPI the name and password are not needed, and the security
                        // argument stays mandatory.
                        mandatoryArgs.RemoveRange(new[] { user, password });
                    }
                }

                // Any other case, whether the argument is absent or set to another mode, moves the
                // security argument from mandatory to optional and keeps the name and password
                // mandatory.
                if(!sspiFound)
                {
                    mandatoryArgs.Remove(sspi);
                    optionalArgs.Add(sspi);
                }
            }
        }

        private sealed class SchemaUserImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                base.Fill(mandatoryArgs, optionalArgs);

                // The same pattern as SchemaAndSystemUsersImpl, limited to the schema user's three
                // arguments.
                mandatoryArgs.AddRange(new[]
                    {
                        DbSchemaUserNameArg.ID,
                        DbSchemaUserPasswordArg.ID,
                        DbSchemaUserSecurityArg.ID,
                    });
                mandatoryArgs.RemoveRange(new[] { DbUserArg.ID, DbPasswordArg.ID, IntegratedSecurityArg.ID });
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                base.Adjust(argumentRegistry, mandatoryArgs, optionalArgs);

                // Reuses the shared security logic for the schema user only.
                SchemaAndSystemUsersImpl.AdjustSecurity(argumentRegistry, mandatoryArgs, optionalArgs, DbSchemaUserSecurityArg.ID, DbSchemaUserNameArg.ID, DbSchemaUserPasswordArg.ID);
            }
        }

        private sealed class SystemUserImpl : DbProviderFixture
        {
            public override void Fill(IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                base.Fill(mandatoryArgs, optionalArgs);

                // The same pattern as SchemaUserImpl, with the system user's three arguments
                // instead of the schema user's.
                mandatoryArgs.AddRange(new[]
                    {
                        DbSystemUserNameArg.ID,
                        DbSystemUserPasswordArg.ID,
                        DbSystemUserSecurityArg.ID,
                    });
                mandatoryArgs.RemoveRange(new[] { DbUserArg.ID, DbPasswordArg.ID, IntegratedSecurityArg.ID });
            }

            public override void Adjust(IArgumentLister argumentRegistry, IArgumentCollection mandatoryArgs, IArgumentCollection optionalArgs)
            {
                base.Adjust(argumentRegistry, mandatoryArgs, optionalArgs);

                // Reuses the shared security logic for the system user only.
                SchemaAndSystemUsersImpl.AdjustSecurity(argumentRegistry, mandatoryArgs, optionalArgs, DbSystemUserSecurityArg.ID, DbSystemUserNameArg.ID, DbSystemUserPasswordArg.ID);
            }
        }
    }
}
