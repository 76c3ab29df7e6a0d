using System;
using System.Windows.Forms.Design;
using System.Windows.Forms;
using EltaNor.Common;

namespace  EltaNor.ObjectProperties
{
    internal sealed class TContentObjectState
    {
        #region Private Variable Declaration
        /// <summary>
        /// The wrapped state value; the conversion operators read it directly.
        /// </summary>
        private  QuateTo.ObjectModel.ContentObjectState bValue;
        #endregion

        #region  Constructors

        /// <summary>
        /// Copies the enum value as given, including any value outside the four named states.
        /// </summary>
        public TContentObjectState(QuateTo.ObjectModel.ContentObjectState bValue)
        {
            this.bValue = bValue;
        }
        /// <summary>
        /// Chains two implicit conversions, string to wrapper and then wrapper to enum. An
        /// unmatched string gives a null wrapper, so the enum conversion throws
        /// NullReferenceException.
        /// </summary>
        public TContentObjectState(string sValue)
        {
            bValue = (QuateTo.ObjectModel.ContentObjectState)(TContentObjectState)sValue;
        }

        #endregion

        #region Overloaded Operators
        /// <summary>
        /// Compares against the four localized state names with exact, case-sensitive Equals and
        /// returns null when none matches. A null string throws when Equals is called on it.
        /// </summary>
        public static implicit operator TContentObjectState(string sValue)
        {
            if (sValue.Equals(EltaNor.ObjectProperties.Resources.Strings.ContentObjectState_Valid))
            {
                return new TContentObjectState(QuateTo.ObjectModel.ContentObjectState.Valid);
            }
            if (sValue.Equals(EltaNor.ObjectProperties.Resources.Strings.ContentObjectState_Invalid))
            {
                return new TContentObjectState(QuateTo.ObjectModel.ContentObjectState.Invalid);
            }
            if (sValue.Equals(EltaNor.ObjectProperties.Resources.Strings.ContentObjectState_Modified))
            {
                return new TContentObjectState(QuateTo.ObjectModel.ContentObjectState.Modified);
            }
            if (sValue.Equals(EltaNor.ObjectProperties.Resources.Strings.ContentObjectState_Unknown))
            {
                return new TContentObjectState(QuateTo.ObjectModel.ContentObjectState.Unknown);
            }
            return null;
        }
        /// <summary>
        /// Maps each of the four states to its localized name; any other enum value gives null.
        /// </summary>
        public static implicit operator string(TContentObjectState tBoolean)
        {
            switch (tBoolean.bValue)
            {
                case QuateTo.ObjectModel.ContentObjectState.Invalid:
                    return EltaNor.ObjectProperties.Resources.Strings.ContentObjectState_Invalid;
                case QuateTo.ObjectModel.ContentObjectState.Valid:
                    return EltaNor.ObjectProperties.Resources.Strings.ContentObjectState_Valid;
                case QuateTo.ObjectModel.ContentObjectState.Modified:
                    return EltaNor.ObjectProperties.Resources.Strings.ContentObjectState_Modified;
                case QuateTo.ObjectModel.ContentObjectState.Unknown:
                    return EltaNor.ObjectProperties.Resources.Strings.ContentObjectState_Unknown;
                default:
                    return null;
            }
        }
        public static implicit operator TContentObjectState(QuateTo.ObjectModel.ContentObjectState bValue)
        {
            return new TContentObjectState(bValue);
        }

        /// <summary>
        /// Returns the stored enum as it is; a null wrapper throws here.
        /// </summary>
        public static implicit operator QuateTo.ObjectModel.ContentObjectState(TContentObjectState tBoolean)
        {
            return tBoolean.bValue;
        }

        #endregion
    }
}
