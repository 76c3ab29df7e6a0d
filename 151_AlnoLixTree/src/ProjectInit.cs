/*
 * Gives a project four database provider types (SQL Server, Oracle, DB2 and OpenEdge), each tied
 * to one database provider looked up by a fixed Guid. Initialize does the work and
 * GetOrCreateDatabaseProviderType makes it repeatable, since a type already present under its name
 * is reused and a second run adds nothing.
 */
using System;

namespace AlnoLix.Tree {
	internal class ProjectInit {
		private Project _project;
		private bool _throwException;
		
		public ProjectInit(Project project, bool throwException) {
			_project = project;
			_throwException = throwException;
		}
		
		public bool Initialize() {
			// A null or invalid project stops here with false, before any lookup or write.
			if (_project == null || ! _project.IsValid) {
				return false;
			}
			DatabaseProvider provider = _project.Root().DatabaseProviders[new Guid("24124297-F06B-48E8-9BB5-E75CF894C77D")];
			GetOrCreateDatabaseProviderType(provider, "SQLServer", "SQL Server", "Microsoft SQL Server");
			GetOrCreateDatabaseProviderType(provider, "Oracle", "Oracle", "Oracle Database Server");
			GetOrCreateDatabaseProviderType(provider, "DB2", "IBM DB2", "IBM DB2 Universal Database");
			GetOrCreateDatabaseProviderType(provider, "OpenEdge", "Progress OpenEdge", "Progress OpenEdge Advanced Business Language");
			return true;
		}

		private DatabaseProviderType GetOrCreateDatabaseProviderType(DatabaseProvider provider, string name, string caption, string description) {
			DatabaseProviderType result = null;
			// Types are matched by Name only, and an existing entry keeps its own caption,
			// description and provider because none of them are overwritten.
			if (_project.DatabaseProviderTypes.ContainsName(name)) {
				result = _project.DatabaseProviderTypes[name];
			}
			else {
				result = _project.DatabaseProviderTypes.Add();
				result.DatabaseProvider = provider;
				result.Name = name;
				result.Caption = caption;
				result.Description = description;
				// All fields are set before Checkin so the checked-in record carries them, and the
				// constructor's throwException flag is passed straight through.
				result.Checkin(_throwException);
			}
			return result;
		}
	}
}
