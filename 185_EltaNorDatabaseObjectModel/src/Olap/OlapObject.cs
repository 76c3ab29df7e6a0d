namespace EltaNor.DatabaseObjectModel.Olap
{
    /// <summary>
    /// Base of the metadata objects: holds the unique name, caption and description that the
    /// constructor or SetData gives it; each kind of object names its own Type.
    /// </summary>
    public abstract class OlapObject : IOlapObject
    {
        private string m_uniqueName;
        private string m_caption;
        private string m_description;

        protected OlapObject()
        {
        }

        protected OlapObject(string uniqueName, string caption, string description)
        {
            SetData(uniqueName, caption, description);
        }

        protected internal void SetData(string uniqueName, string caption, string description)
        {
            m_uniqueName = uniqueName;
            m_caption = caption;
            m_description = description;
        }

        public abstract OlapObjectType Type { get; }

        public string UniqueName
        {
            get { return m_uniqueName; }
        }

        public string Caption
        {
            get { return m_caption; }
        }

        public string Description
        {
            get { return m_description; }
        }
    }
}
