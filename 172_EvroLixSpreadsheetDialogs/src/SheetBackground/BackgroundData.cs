/*
 * Holds the settings of a sheet background so that dialogs can share them: two flags say whether a
 * color and an image are in use, and the other fields describe where the image comes from, how it
 * repeats and which color it uses.
 */
using System.IO;
using EvroLix.Forms.Colors;

namespace EvroLix.SpreadsheetDialogs.SheetBackground
{
    /// <summary>
    /// Plain data of properties required for sheet background.
    /// To be able to share data among dialogs.
    /// </summary>
    public class BackgroundData
    {
        public bool BackgroundColorActive
        {
            get;
            set;
        }

        public bool BackgroundImageActive
        {
            get;
            set;
        }


        public SourceType SourceType
        {
            get;
            set;
        }

        public RepeatStyle RepeatStyle
        {
            get;
            set;
        }

        public string FileName
        {
            get;
            set;
        }

        public string MediumUniqueName
        {
            get;
            set;
        }

        public Stream ImageStream
        {
            get;
            set;
        }

        public ColorIndex Color
        {
            get;
            set;
        }

        public IColorTable ColorTable
        {
            get;
            set;
        }

        /// <summary>
        /// True only when both flags are false. The image and color fields are not checked, so a
        /// set FileName with both flags off still counts as empty.
        /// </summary>
        public bool IsEmpty
        {
            get
            {
                return !BackgroundColorActive && !BackgroundImageActive;
            }
        }
    }
}
