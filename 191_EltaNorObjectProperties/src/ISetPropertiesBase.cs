/*
 * Holds one set in a public field, with ISetTypeConverter attached by attribute to describe it in
 * the property grid.
 */
using System.ComponentModel;
using Mdx = Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    [TypeConverter(typeof (ISetTypeConverter))]
    public class ISetPropertiesBase
    {
        #region Constructors

        public ISetPropertiesBase(Mdx.ISet iset)
        {
            ISet = iset;
        }

        #endregion

        #region Fields

        public Mdx.ISet ISet;

        #endregion
    }
}
