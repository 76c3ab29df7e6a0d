/*
 * Supplies the icon for a report tree node, showing check status only in designer sessions.
 */
using EltaNor.ObjectModel.bridaLor;
using EltaNor.Common;
using QuaneRaControls;
using AlnoLix.ObjectModel;

namespace EvroLix.Panes.ReportPane.Nodes
{
    internal sealed class StyleReport : ReportBase
    {
        public StyleReport(IReportBase report)
            : base(report)
        {
        }

        protected override Images GetNodeIcon(IconType icon)
        {
            // Any CheckStatus besides Valid or Invalid, and every non-designer session, falls
            // through to plain PRT, so an Invalid report viewed by a non-designer still shows PRT.
            if (this.Document.Session.IsDesignerUser)
            {
                switch (this.inner.CheckStatus)
                {
                    case CheckStatus.Valid:
                        return Images.PRT_Valid;

                    case CheckStatus.Invalid:
                        return Images.PRT_Invalid;
                }
            }
            return Images.PRT;
        }
    }
}
