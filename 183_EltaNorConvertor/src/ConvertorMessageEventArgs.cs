/*
 * Carries a convertor message and its severity level to event handlers. It also carries a time
 * span that neither constructor sets, so it stays zero until assigned.
 */
using System;

namespace EltaNor.Convertor
{
    public class ConvertorMessageEventArgs : EventArgs 
    {
		private string message;
		private ConvertorMessageLevel level;
		private TimeSpan time;

        /// <summary>
        /// Leaves the message null and the level at its default value.
        /// </summary>
        public ConvertorMessageEventArgs() {}
        public ConvertorMessageEventArgs(ConvertorMessageLevel _level, string _message)
        {
            this.level = _level;
            this.message = _message;
        }
		public ConvertorMessageLevel Level
		{
			get { return level; }
			set { level = value; }
		}
		public string Message
		{
			get { return message; }
			set { message = value; }
		}
		public TimeSpan Time
		{
			get { return time; }
			set { time = value; }
		}

    }
}
