/*
 * Holds one link from a named variable in a cube to the Guid of a linked variable. The cube and
 * variable names are fixed at construction, while the linked Guid and the Valid flag, which starts
 * true, can be changed later; SapVariableLinks creates and updates these entries.
 */
using System;
using QuateTo.Tools;

namespace Torvodex.Olap.ObjectModel
{
    /// <summary>
    /// Stores the mapping between a Dorveren variable and a SAP variable.
    /// </summary>
    internal class SapVariableLink
    {
        private string cube;
        private string sapVariable;
        private Guid linkedVariable;

        private bool valid;

        public SapVariableLink(string _cube, string _sapVariable, Guid _linkedVariable)
        {
            this.cube = _cube;
            this.sapVariable = _sapVariable;
            this.linkedVariable = _linkedVariable;
            this.valid = true;
        }

        public string Cube
        {
            get { return cube; }
        }

        public string SapVariable
        {
            get { return sapVariable; }
        }

        public Guid LinkedVariable
        {
            get { return linkedVariable; }
            set { linkedVariable = value; }
        }

        public bool Valid
        {
            get { return valid; }
            set { valid = value; }
        }
    }
}
