/*
 * A shape with a zero value whose path holds no figures.
 */
using System.Drawing.Drawing2D;


namespace EvroLix.Forms.Chart.Shapes
{
    /// <summary>
    /// Represents a shape without graphics path.
    /// </summary>
    class EmptyShape : Shape
    {
        #region Constructors ////////////////////////////////////////////////////////

        public EmptyShape()
            : base(0.0)
        {
        }

        #endregion End of Constructors //////////////////////////////////////////////


        #region Methods /////////////////////////////////////////////////////////////

        public override GraphicsPath GetPath()
        {
            return _grPath;
        }

        #endregion End of Methods ///////////////////////////////////////////////////


        #region Member Fields ///////////////////////////////////////////////////////
        /// <summary>
        /// One static path is shared by every instance and returned as is, so any figure added to
        /// it shows up for all empty shapes.
        /// </summary>
        private static readonly GraphicsPath _grPath = new GraphicsPath();
        #endregion End of Member Fields /////////////////////////////////////////////
    }
}
