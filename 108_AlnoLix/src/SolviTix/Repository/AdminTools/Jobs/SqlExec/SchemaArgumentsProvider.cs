using System.Collections;
using System.Collections.Generic;
using ZalneZa.Common.CommandLine;
using SolviTix.Repository.AdminTools.Arguments.Database;
using SolviTix.Repository.AdminTools.Arguments.SqlExec;

namespace SolviTix.Repository.AdminTools.Jobs.SqlExec
{
    /// <summary>
    /// Wraps another provider so schema scripts log in as the tablespace user, while every other
    /// argument passes through unchanged.
    /// </summary>
    internal class SchemaArgumentsProvider : IArgumentProvider
    {
        private readonly IArgumentProvider _arguments;

        public SchemaArgumentsProvider(IArgumentProvider arguments)
        {
            _arguments = arguments;
        }

        /// <summary>
        /// Gets a specific argument based on an Id value.
        /// </summary>
        public Argument GetArgument(ArgId id)
        {
            Argument arg;
            if (id == DBUserArg.ID)
            {
                // The database login is rebuilt from the tablespace user's raw text, so callers
                // asking for the database user get the tablespace user instead.
                arg = new DBUserArg(_arguments.GetArgument(TablespaceUserNameArg.ID).RawArg);
            }
            else if (id == DBPasswordArg.ID)
            {
                arg = new DBPasswordArg(_arguments.GetArgument(TablespaceUserPasswordArg.ID).RawArg);
            }
            else
            {
                arg = _arguments.GetArgument(id);
            }
            return arg;
        }

        /// <summary>
        /// Gets a specific argument by type.
        /// </summary>
        public T GetArgument<T>() where T : Argument
        {
            // Goes through GetArgument(id), so typed lookups get the same substitutions.
            ArgId id = ArgId.FromArgument(typeof(T));
            Argument arg = GetArgument(id);
            return (T) arg;
        }

        /// <summary>
        /// Gets an argument's value based on its id.  If not defined, returns the default value if one is specified.  
        /// If no default value is specified, returns null.
        /// </summary>
        public string GetValue(ArgId id)
        {
            string value = GetArgument(id).Value;
            return value;
        }

        /// <summary>
        /// Gets an argument's value based on its id.  If not present, returns the default value.
        /// </summary>
        public string GetValue(ArgId id, string defaultValue)
        {
            string val = IsPresent(id) ? GetValue(id) : defaultValue;
            return val;
        }

        /// <summary>
        /// Gets an argument's value based on its id if it was passed in on the command line,
        /// else returns the default value.
        /// </summary>
        public T GetValue<T>(ArgId id, T defaultValue)
        {
            T value = defaultValue;
            Argument arg = GetArgument(id);
            // Falls back to the default only when no argument object exists; unlike GetValue(id,
            // defaultValue), presence is not checked.
            if (arg != null)
            {
                value = (T)arg.GetValue();
            }
            return value;
        }

        /// <summary>
        /// Returns true if a specific argument was passed in on the command line.
        /// </summary>
        public bool IsPresent(ArgId id)
        {
            // The script file always counts as present, so GetValue(id, defaultValue) never falls
            // back to the default for it.
            bool present = id == ScriptFileArg.ID || _arguments.IsPresent(id);
            return present; 
        }

        /// <summary>
        /// Gets an argument using a strongly typed version of Get and an out param.  Returns 
        /// true if a value found.
        /// </summary>
        public bool TryGetArgument<T>(out T arg) where T : Argument
        {
            arg = GetArgument<T>();
            return arg != null;
        }

        /// <summary>
        /// Gets an argument using a weakly typed version of Get and an out param.  Returns 
        /// true if a value found.
        /// </summary>
        public bool TryGetArgument(ArgId id, out Argument arg)
        {
            arg = GetArgument(id);
            return arg != null;
        }

        public IEnumerator<Argument> GetEnumerator()
        {
            // Enumeration reads the wrapped provider directly, so it yields the original database
            // user and password, not the tablespace substitutes.
            return _arguments.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
