/*
 * Holds one variable in a public field; the attribute makes IVariableTypeConverter supply its
 * entries whenever the grid describes this type or a subclass.
 */
using System.ComponentModel;
using Common = QuateTo.ObjectModel;

namespace EltaNor.ObjectProperties
{
    [TypeConverter(typeof (IVariableTypeConverter))]
    public class IVariablePropertiesBase
    {
        #region Constructors

        public IVariablePropertiesBase(QuateTo.ObjectModel.IVariable ivariable)
        {
            IVariable = ivariable;
        }

        #endregion

        #region Fields

        public QuateTo.ObjectModel.IVariable IVariable;

        #endregion
    }
}
