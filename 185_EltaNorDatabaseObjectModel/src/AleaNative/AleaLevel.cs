/*
 * Represents one level of an Alea hierarchy. The constructor hands the unique name, caption and
 * description to the OlapObject base and keeps the owning hierarchy and a cardinality here. Root
 * is read through that hierarchy, so a level reports the same root as its hierarchy. ID, level
 * type, number, member properties, members, rollup settings and the unary operator flag return
 * constant values, so only the names, cardinality, hierarchy and root differ between levels.
 */
using System;

using EltaNor.Common;

namespace EltaNor.DatabaseObjectModel.AleaNative
{
    using Olap;

    class AleaLevel: OlapObject, ILevel
    {
        
        #region constructor

        public AleaLevel(
                    AleaHierarchy   _hierarchy, 
                    string          _uniqueName, 
                    string          _caption, 
                    string          _description, 
                    long            _cardinality)
            :base(  
                    _uniqueName,
                    _caption,
                    _description)
        {
            hierarchy = _hierarchy;
            cardinality = _cardinality;
        }
        #endregion

        #region OlapObject Members
        
        public override OlapObjectType Type
        {
            get { return OlapObjectType.Level; }
        }
        #endregion

        #region IOlapObject Members

        public Guid ID
        {

            get { return Guid.Empty; }
        }
        #endregion

        #region ILevel Members

        public LevelType LevelType
        {
            get { return LevelType.Unknown; }
        }

        public long Number
        {
            get { return 0; }
        }

        /// <summary>
        /// Returns the count given to the constructor; nothing here recounts members, so the value
        /// stays fixed for the object's life.
        /// </summary>
        public long Cardinality
        {
            get { return cardinality; }
        }

        public IMemberProperties MemberProperties
        {
            get { return null; }
        }
        public IMemberDataReader Members
        {
            get { return null; }
        }

        #endregion

        #region Implementation aspects

        #region Local data
        protected AleaHierarchy hierarchy;

        protected long          cardinality;
        #endregion

        #region Properties

        public AleaHierarchy Hierarchy
        {
            get { return hierarchy; }
        }

        #endregion
        #endregion

        #region IOlapObject Members

        #region IObjectModelObject Members

        public IObjectModelRoot Root
        {
            // Needs the non-null hierarchy passed to the constructor; with null, reading Root
            // throws NullReferenceException.
            get { return this.hierarchy.Root; }
        }

        #endregion

        #endregion




        #region ILevel Members

        public int CustomRollupSettings
        {
            get { return 0; }
        }
        #endregion

        #region ILevel Members


        public bool HasUnaryOperator
        {
            get { return false; }
        }

        #endregion
    }
}
