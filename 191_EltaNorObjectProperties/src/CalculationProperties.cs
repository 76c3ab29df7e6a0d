using System;
using System.ComponentModel;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using EltaNor.Common;
using EltaNor.ObjectModel;
using EltaNor.ObjectModel.Events;
using Torvodex.Olap.ObjectModel;
using Torvodex.Olap.ObjectModel.Events;
using INamedObject = AlnoLix.ObjectModel.INamedObject;

namespace EltaNor.ObjectProperties
{
    /// <summary>
    /// Replaces the base class's converter attribute with ICalculationTypeConverterAdv for this
    /// derived type.
    /// </summary>
    [System.ComponentModel.TypeConverter(typeof(ICalculationTypeConverterAdv))]
    internal class CalculationProperties
        : ICalculationPropertiesBase, IObjectProperties
    {
        #region Fields (1)

        private bool _attached;

        #endregion Fields

        #region Events (1)

        public event System.EventHandler Refresh;

        #endregion Events

        #region Properties (2)

        public string ObjectName
        {
            get
            {
                // The calculation is cast to INamedObject, so it must implement that interface or
                // this throws InvalidCastException.
                return ICalculation.UniqueName;
            }
        }

        /// <summary>
        /// Returns true if attached to an object and false otherwise.
        /// </summary>
        public bool Attached
        {
            get { return this._attached; }
        }

        #endregion Properties

        #region Constructors (1)

        /// <summary>
        /// Constructor
        /// </summary>
        public CalculationProperties(ICalculation calculation)
            : base(calculation)
        {
            ICalculation.Refreshed += this.OnEventCalculationRefreshed;
            ICalculation.Updated += this.OnEventCalculationRefreshed;
            // Set only after both subscriptions, so Detach removes exactly the two handlers added.
            this._attached = true;
        }

        #endregion Constructors

        #region Methods (3)

        // Public Methods (1) 



        public void Detach()
        {
            // The guard makes a repeated Detach a no-op instead of removing handlers twice.
            if (this._attached)
            {
                ICalculation.Refreshed -= this.OnEventCalculationRefreshed;
                ICalculation.Updated -= this.OnEventCalculationRefreshed;
                this._attached = false;
            }
        }


        // Private Methods (1) 


        private void OnEventCalculationRefreshed(object sender, EventArgs e)
        {
            // Refresh and Update both end here, so listeners cannot tell them apart.
            OnRefresh(EventArgs.Empty);
        }


        // Protected Methods (1) 


        /// <summary>
        /// Raises the Refresh event.
        /// </summary>
        /// <param name="e">An EventArgs that contains the event data.</param>
        /// <remarks>Raise the event when the calculation is refreshed or updated. 
        /// Override OnRefresh in a derived class to handle the Refresh event.</remarks>
        protected virtual void OnRefresh(EventArgs e)
        {
            // Skips raising the event when no handler is subscribed, which would otherwise throw
            // on a null delegate.
            if (Refresh != null)
            {
                Refresh(this, e);
            }
        }

        #endregion Methods 
    }
}
