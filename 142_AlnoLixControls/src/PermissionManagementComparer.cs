/*
 * Orders list-view tree nodes by the text of column 4, in the direction set on the first node's
 * document. For nodes whose UserData is a ReportingRole, that text is first turned into a
 * zero-padded ten-digit number so that numbers sort by value. Two ReportingRole nodes whose column
 * texts are equal are then ordered by their own Text.
 */
using System;
using System.Collections.Generic;
using QuaneRaControls;
using System.Collections;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
    public class PermissionManagementComparer : IComparer
    {
        private ListViewTree m_View;
        public PermissionManagementComparer(ListViewTree view)
        {
            m_View = view;
        }

        /// <summary>
        /// Both arguments must be ITreeNodeExt2; any other object makes the casts below throw
        /// InvalidCastException.
        /// </summary>
        public int Compare(object x, object y)
        {
            ITreeNodeExt2 oTreeNodeX = (ITreeNodeExt2)x;
            ITreeNodeExt2 oTreeNodeY = (ITreeNodeExt2)y;
            string sTextX = oTreeNodeX.GetColumnText(4);
            string sTextY = oTreeNodeY.GetColumnText(4);

            if (oTreeNodeX.UserData is ReportingRole)
            {
                sTextX = StringCorrection(sTextX, oTreeNodeX.Document.SortingOrder);
            }

            if (oTreeNodeY.UserData is ReportingRole)
            {
                sTextY = StringCorrection(sTextY, oTreeNodeY.Document.SortingOrder);
            }

            int result = 0;

            // Only x's document sets the direction; descending simply negates the ascending
            // comparison.
            if (oTreeNodeX.Document.SortingOrder == SortOrder.Ascending)
            { result = String.Compare(sTextX, sTextY); }
            else
            { result = String.Compare(sTextX, sTextY) * -1; }

            if (result == 0 && oTreeNodeX.UserData is ReportingRole && oTreeNodeY.UserData is ReportingRole)
            {
                sTextX = oTreeNodeX.Text;
                sTextY = oTreeNodeY.Text;

                if (oTreeNodeX.Document.SortingOrder == SortOrder.Ascending)
                { result = String.Compare(sTextX, sTextY); }
                else
                { result = String.Compare(sTextX, sTextY) * -1; }
            }
            return result;

        }


        private string StringCorrection(string value, QuaneRaControls.SortOrder sortorder)
        {
            string corrected = value;

            // Example: "7" becomes "0000000007" and "42" becomes "0000000042", so 7 sorts first;
            // an empty value becomes "9999999999" and sorts after every padded non-negative int.
            // Text that is not a number makes Convert.ToInt32 throw out of Compare.
            if (corrected.Length <= 0)
            {
                corrected = "9999999999";
            }
            else
            {
                corrected = Convert.ToInt32(corrected).ToString("0000000000");
            }

            return corrected;
        }

    }
}
