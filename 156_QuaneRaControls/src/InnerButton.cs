namespace QuaneRaControls
{
    /// <summary>
    /// Wrapper of the "..." button a ListViewTree shows in button cells, handed out by
    /// InnerControls.Button like the combo wrappers.
    /// </summary>
    public class InnerButton
    {
        private readonly SubButton _button;

        internal InnerButton(SubButton button)
        {
            _button = button;
        }

        protected SubButton Button
        {
            get { return _button; }
        }
    }
}
