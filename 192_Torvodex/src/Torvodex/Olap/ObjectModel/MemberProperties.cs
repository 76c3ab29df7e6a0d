/*
 * Exposes the member properties of a level as a collection keyed by unique name, ignoring case.
 * Each database member property from the level's DbObject is wrapped in a MemberProperty through
 * the OlapObjects fill logic.
 */
using System.Collections.Generic;
using EltaNor.Common;

namespace Torvodex.Olap.ObjectModel
{
	sealed class MemberProperties : OlapObjects<Level, IMemberProperty, EltaNor.DatabaseObjectModel.Olap.IMemberProperty>, IMemberProperties
	{
		public MemberProperties(Level level) : base(level)
        {}

        protected override IEnumerable<EltaNor.DatabaseObjectModel.Olap.IMemberProperty> GetInnerCollection()
        {
            // Enumerated when the collection is constructed and again on every Refresh of the base
            // collection.
            foreach (EltaNor.DatabaseObjectModel.Olap.IMemberProperty property in parent.DbObject.MemberProperties)
                yield return property;
        }

		protected override IMemberProperty GetWrapper(Level parent, EltaNor.DatabaseObjectModel.Olap.IMemberProperty inner)
		{
			return new MemberProperty(parent, inner);
		}

        #region IMemberProperties Members

        int IOlapObjects<IMemberProperty>.Count
        {
            get
            {
                return base.Count;
            }
        }

        #endregion
    }
}
