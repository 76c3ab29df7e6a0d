/*
 * Exposes the base SapVariables list through ISapVariables: lookup by position or by
 * case-insensitive unique name, typed enumeration, refresh with a notification event, and the
 * definition text. The private cube field is separate from the cube passed to the base
 * constructor, so Cube must be assigned before Parent or Refresh is used.
 */
using System;
using System.Collections.Generic;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    internal sealed class SapVariablesEx : SapVariables, ISapVariables
    {
        public SapVariablesEx(EltaNor.DatabaseObjectModel.Olap.ICube _cube)
            : base(_cube)
        {
        }

        public ICube Parent
        {
            get { return cube; }
        }

        public ISapVariable this[int index]
        {
            // Returns null instead of throwing when the item at that index is not an ISapVariable;
            // an out-of-range index is handled by the base indexer.
            get { return base[index] as ISapVariable; }
        }

        public ISapVariable this[string uniqueName]
        {
            get
            {
                List<EltaNor.DatabaseObjectModel.Olap.SapVariable> list = this;
                // The foreach casts each item to SapVariableEx, which throws for any other type.
                // The first case-insensitive match wins, and null means no match.
                foreach (SapVariableEx variable in list)
                {
                    if (string.Compare(uniqueName, variable.UniqueName, true) == 0)
                        return variable;
                }

                return null;
            }
        }

        public bool Refresh()
        {
            DatabaseAliasSettings settings = cube.Parent.Settings as DatabaseAliasSettings;
            settings.Refresh();

            // Listeners are notified only after the settings refresh returns; the method returns
            // true whenever no exception occurs.
            if (Refreshed != null)
                Refreshed(this, EventArgs.Empty);

            return true;
        }

        /// <summary>
        /// Return an enumerator that iterates through the collection.
        /// </summary>
        public new IEnumerator<ISapVariable> GetEnumerator()
        {
            List<EltaNor.DatabaseObjectModel.Olap.SapVariable> list = this;
            foreach (SapVariableEx variable in list)
                yield return variable;
        }        

        public event EventHandler<EventArgs> Refreshed;
        private Cube cube;
        public Cube Cube
        {
            get { return cube; }
            set { cube = value; }
        }

        string ISapVariables.Definition
        {
            get { return base.Definition; }
        }        
    }
}
