namespace EltaNor.Common
{
    /// <summary>
    /// A named text property of a context object (the "Text" of a variable, string or list), shown
    /// under its own name.
    /// </summary>
    public class ContextObjectProperty : IContextObjectProperty
    {
        public ContextObjectProperty(IContextObject parent, string name)
        {
            Parent = parent;
            Name = name;
        }

        public IContextObject Parent { get; private set; }

        public string Caption
        {
            get { return Name; }
        }

        public string Name { get; private set; }

        public bool ReadOnly
        {
            get { return false; }
        }

        public ContextObjectPropertyType ValueType
        {
            get { return ContextObjectPropertyType.String; }
        }
    }
}
