/*
 * Event arguments that carry a list of interior definitions to the handlers of a painter event.
 */
using System;
using System.Collections.Generic;

using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.SpreadsheetDialogs.ChartForms
{
    public class PaintersEventArgs : EventArgs
    {
        private readonly IList<IInteriorDefinition> _interiors;

        public PaintersEventArgs(IList<IInteriorDefinition> interiors)
        {
            // The list is stored as passed in, not copied.
            _interiors = interiors;
        }

        public IList<IInteriorDefinition> Interiors
        {
            get { return _interiors; }
        }
    }
}
