namespace AlnoLix.BPAAuthProvider {    
    [System.AttributeUsage(System.AttributeTargets.Field)]
    internal class EmbeddedImageResourceAttribute : System.Attribute {
        private string m_Resource16;
        private string m_Resource32;

        public EmbeddedImageResourceAttribute(string resource) {
            m_Resource16 = resource;
            m_Resource32 = resource;
        }

        public EmbeddedImageResourceAttribute(string resource16, string resource32) {
            m_Resource16 = resource16;
            m_Resource32 = resource32;
        }

        public string Resource16 {
            get {
                return m_Resource16;
            }
        }

        public string Resource32 {
            get {
                return m_Resource32;
            }
        }
    }
}
