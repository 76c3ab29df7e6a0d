using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;

namespace EvroLix.Forms.Chart
{
    /// <summary>
    /// The layers that fill a shape, painted in list order.
    /// </summary>
    [Serializable]
    [DataContract]
    public class Fill
    {
        [DataMember(Name = "Interiors")]
        private List<IInteriorDefinition> _interiors = new List<IInteriorDefinition>();

        public List<IInteriorDefinition> Interiors
        {
            get { return _interiors; }
        }
    }
}
