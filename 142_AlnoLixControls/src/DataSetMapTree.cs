/*
 * Pairs a display text with a StringType value, and maps a fixed set of four images to positions
 * in an ImageList. The order of DefinedImages sets both the ImageList built from it and the
 * indexes GetImageIndex returns, so the two stay aligned.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using ZalneZa.Repository.SsoApi;
using QuateTo.Controls;
using AlnoLix.Resource;
using AlnoLix.ServerLibrary;
using AlnoLix.Tree;

namespace AlnoLix.Controls
{
    internal class StringTypeDescription
    {
        #region fields

        private string _text;
        private StringType _type;

        #endregion fields

        #region baseMethods

        public StringTypeDescription(string text, StringType type)
        {
            _text = text;
            _type = type;
        }

        /// <summary>
        /// Returns only the text, so controls that show objects through ToString display it rather
        /// than the type name.
        /// </summary>
        public override string ToString()
        {
            return _text;
        }

        #endregion baseMethods

        #region properties

        public string Text { get { return _text; } }
        public StringType StringType { get { return _type; } }

        #endregion properties
    }

    internal class StringTypeImages
    {
        /// <summary>
        /// Position in this list is the image's index; for example, D_LogicalTableImage is index 1.
        /// </summary>
        private static readonly List<Images> DefinedImages = new List<Images>
                                                                 {
                                                                     Images.D_GeneralImage,
                                                                     Images.D_LogicalTableImage,
                                                                     Images.D_PhysicalColumnImage,
                                                                     Images.D_LogicalColumnImage
                                                                 };

        public static ImageList ImageList
        {
            get
            {
                // A new ImageList is built on every get.
                var _imageList = new ImageList();
                foreach (var item in DefinedImages)
                {
                    _imageList.Images.Add(ImageManager.Singleton.GetImage(item));
                }
                return _imageList;
            }
        }

        public static int[] GetImageIndex(Images image)
        {
            // Gives -1 for an image not listed; D_PhysicalColumnImage gives {2, 2, 2, 2}.
            var index = DefinedImages.IndexOf(image);
            return new[] { index, index, index, index };
        }
    }
}
