/*
 * Adapts an ITreeItemUIData source to the AbstractNodeStyle drawing interface, building GDI+ fonts
 * and brushes on demand from the source's current values. A null source is replaced by one shared
 * empty source, and IsValid tells the two cases apart by reference. Each of the Font, TextBrush
 * and TextBrushSelected getters caches one object, returns it while the source's style or colour
 * is unchanged, and otherwise disposes it and builds a new one. Dispose releases whatever is
 * cached before calling the base.
 */
using System.Drawing;
using System.Windows.Forms;

namespace QuaneRaControls.NodeStyles
{
    internal class TreeItemStyleAdapter : AbstractNodeStyle
    {
        /// <summary>
        /// A single static instance, so IsValid can detect a missing source by reference
        /// comparison.
        /// </summary>
        private static readonly ITreeItemUIData     EmptyUIData = new EmptyTreeItemUIData();

        private readonly ITreeItemUIData  _data;

        
        private sealed class EmptyTreeItemUIData : ITreeItemUIData
        {
            public FontStyle ItemFontStyle
            {
                // Matching the default font style makes the Font getter return null for items
                // without a source.
                get { return AbstractNodeStyle.Default.Font.Style; }
            }
            public Color ItemFontColor
            {
                // Color.Empty makes both text brush getters return null, so no custom colour is
                // applied.
                get { return Color.Empty; }
            }
            public Color SelectedItemFontColor
            {
                get { return Color.Empty; }
            }
            public Brush BackgroundStyle
            {
                get { return null; }
            }
        }

        
        private Font        _font;
        private SolidBrush  _brush;
        private SolidBrush  _brushSel;
        

        public TreeItemStyleAdapter(ITreeItemUIData data)
        {
            _data = (data != null) ? data : EmptyUIData;            
        }


        /// <summary>
        /// Each cached object is disposed and its field nulled, so a later getter call builds a
        /// fresh one instead of reusing a disposed object.
        /// </summary>
        public override void Dispose()
        {
            if (_font != null)
            {
                _font.Dispose();
                _font = null;
            }

            if (_brush != null)
            {
                _brush.Dispose();
                _brush = null;
            }

            if (_brushSel != null)
            {
                _brushSel.Dispose();
                _brushSel = null;
            }

            base.Dispose();
        }

        public override bool IsValid
        {
            get { return _data != EmptyUIData; }
        }
        
        public override Brush Background
        {
            get { return _data.BackgroundStyle; }
        }

        public override Font Font
        {
            get
            {
                if (_data == null) 
                    return null;

                // Cache hit: the cached font is reused only while the source still reports the
                // same FontStyle.
                if (_font != null && _font.Style == _data.ItemFontStyle)
                    return _font;

                if (_font != null)
                {
                    _font.Dispose();
                    _font = null;
                }

                var style = _data.ItemFontStyle;

                // A font is created only when the requested style differs from the default font's
                // style. For example, Bold over a Regular default gives a new bold font, while
                // Regular returns null, so the default applies.
                if (Default.Font.Style != style)
                {
                    _font = new Font(Default.Font, style);
                }

                return _font;
            }
        }

        public override SolidBrush TextBrush
        {
            get
            {
                // Color.Empty means no item colour, so null is returned. Otherwise the brush is
                // rebuilt only when the source colour differs from the cached brush's colour.
                if (_data == null || _data.ItemFontColor == Color.Empty)
                    return null;
                
                if (_brush != null && _brush.Color == _data.ItemFontColor)
                    return _brush;

                if (_brush != null)
                {
                    _brush.Dispose();
                    _brush = null;
                }
                
                _brush = new SolidBrush(_data.ItemFontColor);
                return _brush;
            }
        }

        public override SolidBrush TextBrushSelected
        {
            get
            {
                // Same caching rule as TextBrush, but it follows SelectedItemFontColor and keeps
                // its own brush in _brushSel.
                if (_data == null || _data.SelectedItemFontColor == Color.Empty)
                    return null;

                if (_brushSel != null && _brushSel.Color == _data.SelectedItemFontColor)
                    return _brushSel;

                if (_brushSel != null)
                {
                    _brushSel.Dispose();
                    _brushSel = null;
                }
                
                _brushSel = new SolidBrush(_data.SelectedItemFontColor);
                return _brushSel;
            }
        }

        /// <summary>
        /// This adapter never provides a disabled-text brush.
        /// </summary>
        public override SolidBrush TextBrushDisabled
        {
            get { return null; }
        }

        public override HorizontalAlignment TextHorizontalAlignment
        {
            // Alignment is not taken from the item data; it always follows
            // DefaultNodeStyle.Instance.
            get { return DefaultNodeStyle.Instance.TextHorizontalAlignment; }
        }
    }
}
