/*
 * Defines how a shape path is brought into a normalized orientation before cutting and how the cut
 * region is brought back afterwards. It also holds one pair of rotation matrices that every
 * subclass shares.
 */
using System.Drawing;
using System.Drawing.Drawing2D;
using EvroLix.Forms.Chart.Shapes;

namespace EvroLix.Forms.Chart.Interiors.Cutting.ShapeTransormers
{
    public abstract class CuttinigShapeTransformer
    {
        #region Fields (2) 

        /// <summary>
        /// The static constructor builds these once, and Rotate270 and Derotate270 return these
        /// same instances, so callers must not modify them.
        /// </summary>
        private static readonly Matrix RotateMatrix270;
        private static readonly Matrix DerotateMatrix270;

        #endregion Fields 

        #region Static Constructors (1) 

        /// <summary>
        /// Rotations by 270 and -270 degrees about the origin cancel, so transforming by one matrix
        /// and then the other restores the original coordinates.
        /// </summary>
        static CuttinigShapeTransformer()
        {
            RotateMatrix270 = new Matrix();
            RotateMatrix270.Rotate(270);

            DerotateMatrix270 = new Matrix();
            DerotateMatrix270.Rotate(-270);
        }

        #endregion Static Constructors 

        #region Public Methods (2) 

        public abstract GraphicsPath NormalizeShapeForCutting(RectangleF boundary, GraphicsPath shapePath, RectangleCorners preferedCorners);
        public abstract Region DenormalizeShapeAfterCutting(RectangleF boundary, Region cuttedShapeRegion, RectangleCorners preferedCorners);

        #endregion Public Methods 

        #region Protected Properties (2) 

        protected Matrix Rotate270
        {
            get { return RotateMatrix270; }
        }

        protected Matrix Derotate270
        {
            get { return DerotateMatrix270; }
        }

        #endregion Protected Properties 
    }
}
