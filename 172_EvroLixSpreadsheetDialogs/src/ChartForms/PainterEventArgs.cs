/*
 * Event arguments that carry a single interior definition to the handlers of a painter event.
 */
using System;

using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public class PainterEventArgs : EventArgs
    {
        private readonly IInteriorDefinition _interior;

        public PainterEventArgs(IInteriorDefinition interior)
        {
            _interior = interior;
        }

        public IInteriorDefinition Interior
        {
            get { return _interior; }
        }
    }
}
