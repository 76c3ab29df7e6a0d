/*
 * OlapFactory subclass that creates its own SAP variable collection and item types and resolves
 * database aliases by id through the OLAP subsystem given to its constructor.
 */
using System;
using AlnoLix.ObjectModel;
using EltaNor.DatabaseObjectModel.Olap;

namespace Torvodex.Olap.ObjectModel
{
    internal sealed class OlapFactoryEx : OlapFactory
    {

        #region Constructors

        public OlapFactoryEx(OlapSubSystem olapSubSystem)
        {
            _olapSubSystem = olapSubSystem;
        }

        #endregion

        #region Create

        protected override SapVariables CreateSapVariables(EltaNor.DatabaseObjectModel.Olap.ICube parent)
        {
            return new SapVariablesEx(parent);
        }

        protected override SapVariable CreateSapVariable(SapVariables parent)
        {
            return new SapVariableEx(parent);
        }

        #endregion

        #region Get

        /// <summary>
        /// Casts the subsystem's DatabaseAliases to IRepositoryObjects&lt;IDatabaseAlias&gt; and
        /// looks the id up with its indexer.
        /// </summary>
        protected override object GetDatabaseAlias(Guid id)
        {
            return ((IRepositoryObjects<IDatabaseAlias>)_olapSubSystem.DatabaseAliases)[id];
        }

        #endregion

        #region Private Variables

        /// <summary>
        /// Set once in the constructor; alias lookups depend on it.
        /// </summary>
        private readonly OlapSubSystem _olapSubSystem;

        #endregion
    }
}
