/*
 * Keeps an ordered list of keyed SQL statement entries, each with a value and a Hidden flag.
 * Adding an existing key overwrites that entry instead of creating a duplicate. Lookups scan the
 * list linearly by key and return default values (null or false) when the key is absent.
 */
using System.Collections.Generic;
using System.Linq;
using EvroLix.Forms.Resources;

namespace EvroLix.Forms
{
    public class SqlStatementList
    {
        private readonly List<SqlStatementHelp> _listOfStatements;

        public SqlStatementList()
        {
            _listOfStatements = new List<SqlStatementHelp>();
        }

        public void Add(string key, string value, bool hidden)
        {
            if (ContainsKey(key))
            {
                // ContainsKey has just confirmed a match, so item is not null here.
                var item = _listOfStatements.Where(o => o.Key == key).FirstOrDefault();
                item.Value = value;
                item.Hidden = hidden;
            }
            else
                _listOfStatements.Add(new SqlStatementHelp(key, value, hidden));
        }

        public bool IsNotSetToDefault(string key)
        {
            // True only when the key exists and its value differs from the resource string for the
            // null query; a missing key gives false.
            return _listOfStatements.Where(o => o.Key == key &&
                                                o.Value != Strings.EDA_Settings_QueryNull).FirstOrDefault() != null;
        }

        public bool ContainsKey(string key)
        {
            return _listOfStatements.Where(o => o.Key == key).FirstOrDefault() != null;
        }

        public string GetValue(string key)
        {
            return _listOfStatements.Where(o => o.Key == key).Select(o => o.Value).FirstOrDefault();
        }

        public bool IsEnabled(string key)
        {
            // Returns the entry's Hidden flag as stored, or false for an unknown key.
            return _listOfStatements.Where(o => o.Key == key).Select(o => o.Hidden).FirstOrDefault();
        }

        public bool Remove(string key)
        {
            var item = _listOfStatements.Where(o => o.Key == key).FirstOrDefault();
            if (item != null)
            {
                _listOfStatements.Remove(item);
                return true;
            }
            return false;
        }

        private class SqlStatementHelp
        {
            public string Key { get; private set; }
            public string Value { get; set; }
            public bool Hidden { get; set; }

            public SqlStatementHelp(string key, string value, bool hidden)
            {
                Key = key;
                Value = value;
                Hidden = hidden;
            }
        }
    }
}
