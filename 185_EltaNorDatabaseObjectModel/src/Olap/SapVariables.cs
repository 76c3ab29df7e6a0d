/*
 * Holds the SAP variables of a cube and renders those that have values as an SAP VARIABLES clause
 * for a query.
 */
using System.Collections.Generic;
using EltaNor.Common;
using EltaNor.DatabaseInterfaces;


namespace EltaNor.DatabaseObjectModel.Olap
{
    #region SapVariables

    public class SapVariables : List<SapVariable>
    {
        private Cube cube;

        protected internal SapVariables(ICube _cube)
        {
            // The as cast leaves cube null when the given ICube is not this namespace's Cube type.
            cube = _cube as Cube;
        }

        public ICube Parent
        {
            get { return cube; }
        }

        /// <summary>
        /// Variables with a null Value are skipped. For example, U1 with v1, U2 with null and U3
        /// with v3 give " SAP VARIABLES U1 v1, U3 v3"; the result is null when the list is empty or
        /// no variable has a value.
        /// </summary>
        public string Definition
        {
            get
            {
                if (Count > 0)
                {
                    System.Text.StringBuilder sap = new System.Text.StringBuilder(" SAP VARIABLES ");
                    bool first = true;
                    foreach (SapVariable _var in this)
                    {
                        if (_var.Value != null)
                        {
                            sap.AppendFormat(first ? "{0} {1}" : ", {0} {1}", _var.UniqueName, _var.Value);
                            
                            first = false;
                        }
                    }

                    if(first)
                    {
                        return null;
                    }

                    return sap.ToString();
                }

                return null;
            }
        }
    }

    #endregion
}
