/*
 * Provides four shared bool node items for pick lists: True and Yes both carry true, and False and
 * No both carry false. Each pair differs only in the display name it takes from the localized
 * Strings resources. The static constructor builds all four once, before any of them is first
 * read.
 */
#region NameSpaces

using QuateTo.Tools;
using Torvodex.Resources;
using System;
using System.Diagnostics.CodeAnalysis;

#endregion

namespace QuateTo.Tools
{
    /// <summary>
    /// The justification text is in Swedish and says these are common Boolean values that every
    /// project should have.
    /// </summary>
    [SuppressMessage(
        "Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = @"
Vanliga Boolean värden som bör finnas i alla projekt.
Hoppas dom inte redan får något coupling.
.")]
    public static class BooleanNodeItems
    {
        #region Constructors

        /// <summary>
        /// The setters are private and only this constructor assigns them, so each property always
        /// returns the same instance for the life of the process.
        /// </summary>
        static BooleanNodeItems()
        {
            True    = new EnumNodeItem<bool>(true, Strings.ComboBoxItem_True);
            False   = new EnumNodeItem<bool>(false, Strings.ComboBoxItem_False);
            // Yes and No repeat the bool values of True and False, so code that tells items apart
            // by their value cannot tell Yes from True.
            Yes     = new EnumNodeItem<bool>(true, Strings.ComboBoxItem_Yes);
            No      = new EnumNodeItem<bool>(false, Strings.ComboBoxItem_No);
        }

        #endregion

        #region properties

        /// <summary>
        /// Gets or sets true.
        /// </summary>
        public static EnumNodeItem<bool>  True { get; private set; }

        /// <summary>
        /// Gets or sets false.
        /// </summary>
        public static EnumNodeItem<bool>  False { get; private set; }

        /// <summary>
        /// Gets or sets yes.
        /// </summary>
        public static EnumNodeItem<bool>  Yes { get; private set; }

        /// <summary>
        /// Gets or sets no.
        /// </summary>
        public static EnumNodeItem<bool>  No { get; private set; }

        #endregion
    }
}
