namespace EvroLix.Utilities
{
    /// <summary>
    /// Mail Message Data Class
    /// </summary>
    public class MailMessageData
    {
        private string _from;
        private string _to;
        private string _cc;
        private string _subject;
        private string _body;

        /// <summary>
        /// Mail messaga data class constructor
        /// </summary>
        public MailMessageData()
        {
            _from = string.Empty;
            _to = string.Empty;
            _cc = string.Empty;
            _subject = string.Empty;
            _body = string.Empty;
        }

        /// <summary>
        /// From address
        /// </summary>
        public string From
        {
            get { return _from; }
            set { _from = value; }
        }

        /// <summary>
        /// To address
        /// </summary>
        public string To
        {
            get { return _to; }
            set { _to = value; }
        }

        /// <summary>
        /// Cc address
        /// </summary>
        public string Cc
        {
            get { return _cc; }
            set { _cc = value; }
        }

        /// <summary>
        /// Subject
        /// </summary>
        public string Subject
        {
            get { return _subject; }
            set { _subject = value; }
        }

        /// <summary>
        /// Body
        /// </summary>
        public string Body
        {
            get { return _body; }
            set { _body = value; }
        }
    }
}
