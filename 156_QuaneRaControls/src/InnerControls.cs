namespace QuaneRaControls
{
    using System;

    /// <summary>
    /// Wrapper around inner controls so that they can't be accessed outside the library
    /// </summary>
    public class InnerControls
    {
        /// <summary>
        /// All three wrappers create their inner controls through this tree.
        /// </summary>
        private readonly ListViewTree _tree;

        // wrappers
        private InnerExtendedCombo _extendedComboWrp;
        private InnerComboBox _comboBoxWrp;
        private InnerButton _buttonWrp;

        internal InnerControls(ListViewTree tree)
        {
            if (tree == null)
                throw new ArgumentNullException("tree", "ListViewTree cant be null");
            _tree = tree;
        }

        /// <summary>
        /// Wrapper for inner extended combo
        /// </summary>
        public InnerExtendedCombo ExtendedCombo
        {
            // The inner control is created on the first read only, and the same wrapper is
            // returned on every later read.
            get
            {
                if (_extendedComboWrp == null)
                {
                    // This must run before InnerLVCombo is read, or the wrapper could be built
                    // around a control that does not exist yet.
                    _tree.CreateInnerExtendedCombo();
                    _extendedComboWrp = new InnerExtendedCombo(_tree.InnerLVCombo);
                }

                return _extendedComboWrp;
            }
        }

        /// <summary>
        /// Wrapper for inner combo box
        /// </summary>
        public InnerComboBox ComboBox
        {
            get
            {
                if (_comboBoxWrp == null)
                {
                    // Creates the control before its combo and document are read for the wrapper.
                    _tree.CreateInnerComboBox();
                    _comboBoxWrp = new InnerComboBox(_tree.InnerSimpleCombo, _tree.InnerSimpleComboDoc);
                }

                return _comboBoxWrp;
            }
        }

        /// <summary>
        /// Wrapper for inner button
        /// </summary>
        public InnerButton Button
        {
            get
            {
                if (_buttonWrp == null)
                {
                    _tree.CreateInnerButton();
                    _buttonWrp = new InnerButton(_tree.InnerButton);
                }

                return _buttonWrp;
            }
        }
    }
}
