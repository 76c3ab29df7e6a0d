/*
 * Event data that pairs an AleaNode with an ID string; both are set only through the constructors
 * and exposed read-only.
 */
using System;

namespace AlnoLix.Admin.SnapIn
{
    public class AleaNodeEventArgs : EventArgs
    {
        #region Fields
        private string  m_AleaID;
        private AleaNode m_oAleaNode;
        #endregion

        #region Initialize
        /// <summary>
        /// The parameterless form leaves the node null and the ID as an empty string.
        /// </summary>
        public AleaNodeEventArgs()
        {
            this.m_oAleaNode = null;
            this.m_AleaID = String.Empty;
        }
        public AleaNodeEventArgs(AleaNode oAleaNode, string sAleaID)
        {
            this.m_oAleaNode = oAleaNode;
            this.m_AleaID = sAleaID;
        }
        #endregion

        #region Public Properties
        public AleaNode AleaNode
        {
            get { return m_oAleaNode; }
        }
        public string AleaID
        {
            get { return m_AleaID; }
        }
        #endregion
    }
}
