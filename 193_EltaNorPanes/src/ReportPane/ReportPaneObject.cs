/*
 * Base for report pane nodes that wrap one inner object, given to the constructor and exposed as
 * the node's user data. It registers Refresh and Properties on the context menu, and separators,
 * Refresh, Properties and Help on the toolbar. Properties is always enabled and shows the property
 * view.
 */
using System.Windows.Forms;
using EltaNor.Panes.Resources;
using QuaneRaControls;
using EltaNor.CommonObjectModel;
using EltaNor.Common;

namespace EltaNor.Panes.ReportPane 
{
	internal abstract class ReportPaneObject<TInner> : PaneObject<ReportPaneDocument, ReportPaneCommands>
        where TInner : class
    {
        protected TInner inner;


        protected ReportPaneObject(TInner theInner)
        {
            inner = theInner;
        }

        public TInner InnerObject
        {
            get
            {
                return inner;
            }
        }

        protected override object GetNodeInnerData()
        {
            return inner;
        }

		protected override void RegisterMenuCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.AddItem(ListViewCommands.Refresh);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Properties);
		}

		protected override void RegisterToolbarCommands(ICommandRegistrator<ReportPaneCommands> register)
		{
			register.AddSeparator();
			register.AddItem(ListViewCommands.Refresh);
			register.AddSeparator();
			register.AddItem(ReportPaneCommands.Properties);
			register.AddItem(ListViewCommands.Help);
		}

		/// <summary>
		/// Every other report pane command is disabled for these nodes.
		/// </summary>
		protected override bool UpdateCommand( ReportPaneCommands command )
		{
			switch( command )
			{
				case ReportPaneCommands.Properties: return true;
			}

            return false;
        }

        /// <summary>
        /// Commands other than Properties return false, so the base routing passes them on to the
        /// document.
        /// </summary>
        protected override bool ExecuteCommand(ReportPaneCommands command)
        {
            switch (command)
            {
                case ReportPaneCommands.Properties: ShowProperties(); return true;
            }

            return false;
        }
   	}
}
