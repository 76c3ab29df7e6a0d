/*
 * Extends the view settings for the quick view with an element size limit and the IgnoreDataFilers
 * switch.
 */
using EltaNor.Common;

namespace EltaNor.ObjectModel.bridaLor
{
    public interface IQuickViewSettings : IViewSettings
    {
        #region Rendering

        bool RestrictElementSize { get; set; }
        int RestrictedElementSize { get; set; }

        #endregion

        #region Layout

        bool IgnoreDataFilers { get; set; }

        #endregion
    }
}
