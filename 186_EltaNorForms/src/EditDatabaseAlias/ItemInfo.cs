namespace EltaNor.Forms.EditDatabaseAlias
{
    /// <summary>A combo box entry: the value it stands for, shown by its caption.</summary>
    public class ItemInfo<T>
    {
        private readonly string _caption;

        public ItemInfo(T type, string caption)
        {
            Type = type;
            _caption = caption;
        }

        public T Type { get; private set; }

        public override string ToString()
        {
            return _caption;
        }
    }
}
