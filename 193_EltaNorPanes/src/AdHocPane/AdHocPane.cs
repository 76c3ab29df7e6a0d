/*
 * Hosts an ad hoc pane. The constructor builds a document with no cube, wraps it in a view and
 * adds that view as the pane's child control. Replacing the document re-parents it to this pane
 * and pushes it into the same view, so the pane, the document and the view stay linked.
 */
using EltaNor.Common;

namespace EltaNor.Panes.AdHocPane
{
    public class AdHocPane : Pane
    {
        AdHocPaneDocument document;
        AdHocPaneView view;


        public AdHocPane(IApplicationContext context)
            : base(context)
        {
            document = new AdHocPaneDocument(this, (Torvodex.Olap.ObjectModel.ICube)null);
            view = new AdHocPaneView(this, document);
            this.Controls.Add(view);
        }

        public AdHocPaneDocument AdHocPaneDocument
        {
            get
            {
                return document;
            }
            set
            {
                // Assigning the instance already held returns early, which skips the re-parenting
                // and the view update.
                if (document == value)
                {
                    return;
                }
                document = value;
                document.ParentPane = this;

                view.AdHocPaneDocument = document;
            }
        }

        /// <summary>
        /// Returns the same view instance as AdHocPaneView below, typed as the base PaneView.
        /// </summary>
        public override PaneView PaneView
        {
            get
            {
                return view;
            }
        }

        public AdHocPaneView AdHocPaneView
        {
            get
            {
                return view;
            }
        }
    }
}
