/*
 * Holds a set collection in a public field; the attribute makes ISetCollectionTypeConverter
 * describe this type and its subclasses in the property grid.
 */
using System.ComponentModel;
using Mdx = Torvodex.Olap.ObjectModel;

namespace EltaNor.ObjectProperties
{
    [TypeConverter(typeof (ISetCollectionTypeConverter))]
    public class ISetCollectionPropertiesBase
    {
        #region Constructors

        public ISetCollectionPropertiesBase(Mdx.ISets isetcollection)
        {
            ISetCollection = isetcollection;
        }

        #endregion

        #region Fields

        public Mdx.ISets ISetCollection;

        #endregion
    }
}
