/*
 * Holds group records and a typed list for them. CustomGroup keeps a name, an identifier and an
 * original value, all set once in its constructor. CustomGroups stores them in an ArrayList, reads
 * them back cast to CustomGroup, and NamesToStringArray returns their names in list order.
 */
using System;
using System.Collections.Generic;
using System.Collections;

namespace ZalneZa.Repository.Core.Authentication
{
    [Serializable]
    internal class CustomGroup
    {
        public CustomGroup(string name,string original,string identifier)
        {
            Name = name;
            Original = original;
            Identifier = identifier;
        }
        public string Name { get; private set; }
        public string Identifier { get; private set; }
        public string Original { get; private set; }
    }
    [Serializable]
    class CustomGroups : ArrayList
    {
        public void  Add(CustomGroup custgroup)
        {
            base.Add (custgroup);
        }
        public void Remove(CustomGroup custgroup)
        {
            base.Remove(custgroup);
        }
        public string[] NamesToStringArray()
        {
             string[] retval = new string[ this.Count];
             int i = 0;
             foreach (object obj in this)
             {
                 // The cast throws InvalidCastException if a non-CustomGroup item was placed in
                 // the list through the inherited ArrayList methods.
                 CustomGroup group = (CustomGroup) obj;
                  retval[i++]=group.Name;
             }
             return retval;
        }
        public new CustomGroup this[int index]
        {
            get { return (CustomGroup)base[index]; }
        }
        
    }
}
