/*
 * Supplies pens and brushes for a chart interior whose colour comes from the colour table at an
 * index that steps through a rotation. That index is the initial colour's index plus an offset.
 * Next advances the offset from 0 to 16 and wraps, and Reset returns it to 0. GetPen, GetBrush and
 * HasTransparentColors all read the combined index through CurrentColor.
 */
using System;
using System.Drawing;
using System.Runtime.Serialization;
using EvroLix.Forms.Chart.Interfaces.Interiors;
using EvroLix.Forms.Chart.Interfaces.Interiors.InteriorDefinition;
using EvroLix.Forms.Colors;

namespace EvroLix.Forms.Chart.Interiors.InteriorDefinition
{
    [Serializable]
    [DataContract]
    internal class AutomaticInterior : Painter, IAutomaticInterior
    {
        public const int DefaultStartColor = 33;

        /// <summary>
        /// Largest offset, giving 17 colours per cycle; with the default start of 33, the indices
        /// run from 33 through 49.
        /// </summary>
        private const int RotateCount = 16;
        [DataMember(Name = "Offset")]
        private int _offset;
        [DataMember(Name = "ColorIndex")]
        private readonly ColorIndex _currentColor = new ColorIndex();
        /// <summary>
        /// Upper bound used by SetIndex. The InitialColor setter keeps it equal to the initial
        /// index plus RotateCount, and 49 is the default 33 + 16. It is not a data member, but it
        /// is recomputed whenever the InitialColor data member is set.
        /// </summary>
        private int _toIndex = 49;
        private ColorIndex _initialColor = new ColorIndex(DefaultStartColor);
        [DataMember(Name = "Enabled")]
        private bool _isEnabled = true;

        public AutomaticInterior(IColorTable colorTable)
            : base(colorTable)
        {
        }

        public AutomaticInterior(IColorTable colorTable, int initialIndex)
            : base(colorTable)
        {
            SetIndex(initialIndex);
        }

        public int Offset
        {
            set
            {
                int offSet = value;
                // Only values above RotateCount are cut back, so setting 20 stores 16.
                if (offSet > RotateCount)
                {
                    offSet = RotateCount;
                }
                _offset = offSet;   
            }
        }

        public int DefaultInitialIndex
        {
            get
            {
                return DefaultStartColor;
            }
        }

        public ColorIndex CurrentColor
        {
            get
            {
                // The same _currentColor object is rewritten and returned on every read, so a
                // caller holding an earlier result sees it change after Next or Reset.
                _currentColor.Index = _initialColor.Index + _offset;
                _currentColor.Transparency = _initialColor.Transparency;
                return _currentColor;
            }
        }

        [DataMember(Name = "InitialColor")]
        public ColorIndex InitialColor
        {
            get
            {
                return _initialColor;
            }
            set
            {
                _initialColor = value;
                // Recomputing here keeps the SetIndex upper bound in step with every new initial
                // colour, for example 40 gives 56.
                _toIndex = _initialColor.Index + RotateCount;
            }
        }

        public void Reset()
        {
            _offset = 0;
        }

        public void Next()
        {
            _offset++;
            // After 16 the next call wraps to 0, so the offsets cycle 0, 1, ..., 16, 0.
            if (_offset > RotateCount)
            {
                _offset = 0;
            }
        }

        private void SetIndex(int index)
        {
            // The bounds are the current initial index and _toIndex, so when called from the
            // constructor they are the defaults 33 and 49.
            int newIndex = NumericHelpers.EnsureBoundaries(index, _initialColor.Index, _toIndex);
            InitialColor = new ColorIndex(newIndex);
        }

        public override Pen GetPen(Graphics graphics, System.Drawing.Drawing2D.GraphicsPath shapePath)
        {
            return new Pen(GetColor(CurrentColor));
        }

        public override Brush GetBrush(Graphics graphics, System.Drawing.Drawing2D.GraphicsPath shapePath)
        {
            return new SolidBrush(GetColor(CurrentColor));
        }

        public InteriorDefinitionType  InteriorDefinitionType
        {
            get { return InteriorDefinitionType.Automatic; }
        }
        
        public bool Enabled
        {
            get
            {
                return _isEnabled;
            }
            set
            {
                _isEnabled = value;
            }
        }

        public IInteriorDefinition AsSolidColorInterior(IInteriorFactory interiorFactory)
        {
            return interiorFactory.CreateSimple(0);
        }

        public bool HasTransparentColors
        {
            get 
            {
                // Only the current rotated colour is checked, and any alpha below fully opaque
                // counts as transparent.
                if (GetColor(CurrentColor).A < 255) return true;
                else return false;
            }
        }

        public bool HasCommonCenter
        {
            get { return false; }
            // The assigned value is ignored, and the getter stays false.
            set
            {
            }
        }
    }
}
