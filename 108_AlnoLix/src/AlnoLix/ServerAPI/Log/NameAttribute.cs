/*
 * Attribute that attaches one fixed name string to a field, set by the constructor and read back
 * through Name.
 */
using System;

namespace AlnoLix.ServerAPI.Log
{
    [AttributeUsage(AttributeTargets.Field)]
    public sealed class NameAttribute : Attribute
    {
        private readonly string _name;

        public NameAttribute(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
        }

    }
}
