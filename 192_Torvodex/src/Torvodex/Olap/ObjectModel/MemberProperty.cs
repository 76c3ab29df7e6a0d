/*
 * Exposes one member property of an OLAP level, passing DataType and PropertyType through to the
 * wrapped database-model property held by the OlapObject base.
 */
namespace Torvodex.Olap.ObjectModel
{
    using EltaNor.DatabaseObjectModel.Olap;
    using System;

    internal sealed class MemberProperty : OlapObject<ILevel, Level, EltaNor.DatabaseObjectModel.Olap.IMemberProperty>, IMemberProperty, IOlapObject, IRefreshable
    {
        public MemberProperty(Level level, EltaNor.DatabaseObjectModel.Olap.IMemberProperty property) : base(level, property)
        {
        }

        /// <summary>
        /// Each access reads the wrapped property again; no value is kept here.
        /// </summary>
        public Type DataType
        {
            get
            {
                return base.inner.DataType;
            }
        }

        public MemberPropertyType PropertyType
        {
            get
            {
                return base.inner.PropertyType;
            }
        }

        protected override OlapMetaDataMemberBase CreateMetadataProvider()
        {
            return null;
        }

        protected override void DoRefresh()
        {
        }
    }
}
