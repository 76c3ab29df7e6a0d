using System;

namespace AlnoLix.Replication
{
    /// <summary>
    /// Argument of progress event
    /// </summary>
    public class TransferProgressEventArgs:EventArgs
    {
        private int m_Current = 0;
        private int m_Max = 0;
        private ProgressArea m_Type;

         /// <summary>
         /// Initialize a new <see cref="TransferProgressEventArgs"/>
         /// </summary>
         /// <param name="type">Type of progress area</param>
         /// <param name="current">Current processing number</param>
         /// <param name="max">Max value of progress area</param>
        public TransferProgressEventArgs(ProgressArea type, int current, int max)
        {
            m_Type = type;
            m_Current = current;
            m_Max = max;
        }

        /// <summary>
        /// Progress area type
        /// </summary>
        public ProgressArea ProgressType
        {
            get { return m_Type; }
        }

        /// <summary>
        /// Current processing number
        /// </summary>
        public int Current
        {
            get { return m_Current; }
        }

        /// <summary>
        /// Max. value of progress area
        /// </summary>
        public int Max
        {
            get { return m_Max; }
        }
    }
}
