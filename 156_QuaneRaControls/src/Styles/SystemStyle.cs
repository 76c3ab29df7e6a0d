/*
 * Visual style that forwards drawing of scroll buttons, thumbs, combo buttons, check boxes,
 * scrollbar tracks and header columns to an inner style. The inner style is a theme-renderer
 * implementation when visual styles are supported and otherwise a fallback style created by name.
 * The choice is made again on every draw through ActiveStyle, while each of the two styles is
 * created once and kept. SystemStyleImpl turns a control's disabled, pushed and highlighted flags
 * into the renderer state enums.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;
using QuaneRaControls.Buttons;
using QuaneRaControls.Common;

namespace QuaneRaControls.Styles {
	sealed class SystemStyle: AbstractVisualStyle {
		AbstractVisualStyle _fallback;
		AbstractVisualStyle _system;
		AbstractVisualStyle _active;

		public SystemStyle(): base(XPStyle.System) {
			ActivateStyle();
		}

		AbstractVisualStyle ActiveStyle {
			get {
				ActivateStyle();
				return _active;
			}
		}

		void ActivateStyle() {
			if(VisualStyleRenderer.IsSupported) {
				_active = _system ?? (_system = new SystemStyleImpl());
				return;
			}
			// A cached fallback whose Name no longer matches FallbackStyle is dropped, so a
			// changed fallback name takes effect on the next draw.
			if(_fallback != null && _fallback.Name != FallbackStyle) {
				_fallback = null;
			}
			_active = _fallback ?? (_fallback = VisualStyle.CreateStyle(FallbackStyle));
		}

		#region Overrided methods

		public override void DrawButton(Graphics g, ScrollbarButton button) {
			ActiveStyle.DrawButton(g, button);
		}

		public override void DrawButton(Graphics g, ThumbButton button) {
			ActiveStyle.DrawButton(g, button);
		}

		public override void DrawButton(Graphics g, ComboButton button) {
			ActiveStyle.DrawButton(g, button);
		}

		public override void DrawCheckBox(Graphics g, InnerCheckBox checkBox) {
			ActiveStyle.DrawCheckBox(g, checkBox);
		}

		public override void DrawBackground(Graphics g, Scrollbar sbar) {
			ActiveStyle.DrawBackground(g, sbar);
		}

		public override void DrawHeaderColumn(Graphics g, HeaderControl.HeaderColumn hcol) {
			ActiveStyle.DrawHeaderColumn(g, hcol);
		}

		#endregion

		class SystemStyleImpl: AbstractVisualStyle {
			public SystemStyleImpl(): base(XPStyle.System) { }

			#region Button

			public override void DrawButton(Graphics g, ScrollbarButton button) {
				var state = GetArrowButtonState(button);
				ScrollBarRenderer.DrawArrowButton(g, button.Rect, state);
			}

			public override void DrawButton(Graphics g, ThumbButton button) {
				var state = GetScrollBarState(button);
				if(button is VerticalThumbButton) {
					ScrollBarRenderer.DrawVerticalThumb(g, button.Rect, state);
					ScrollBarRenderer.DrawVerticalThumbGrip(g, button.Rect, state);
					return;
				}
				if(button is HorizontalThumbButton) {
					ScrollBarRenderer.DrawHorizontalThumb(g, button.Rect, state);
					ScrollBarRenderer.DrawHorizontalThumbGrip(g, button.Rect, state);
					return;
				}
				// Thumbs of other types take their orientation from the button type: the Up or
				// Down flag means vertical, and anything else means horizontal.
				var shouldDrawThumb = button.Type.HasAnyFlag(ScrollButton.Up, ScrollButton.Down);
				if(shouldDrawThumb) {
					ScrollBarRenderer.DrawVerticalThumb(g, button.Rect, state);
					ScrollBarRenderer.DrawVerticalThumbGrip(g, button.Rect, state);
					return;
				}
				ScrollBarRenderer.DrawHorizontalThumb(g, button.Rect, state);
				ScrollBarRenderer.DrawHorizontalThumbGrip(g, button.Rect, state);
			}

			#endregion

			#region ComboBox

			public override void DrawButton(Graphics g, ComboButton button) {
				var state = GetComboBoxState(button);
				ComboBoxRenderer.DrawDropDownButton(g, button.Rect, state);
			}

			#endregion

			#region CheckBox

			public override void DrawCheckBox(Graphics g, InnerCheckBox checkBox) {
				// Set to false so the renderer uses visual styles whenever the system supports
				// them, whether or not the application has enabled them.
				CheckBoxRenderer.RenderMatchingApplicationState = false;
				CheckBoxRenderer.DrawCheckBox(g, checkBox.Rect.Location, GetCheckBoxState(checkBox));
			}

			#endregion

			#region Scroolbar

			public override void DrawBackground(Graphics g, Scrollbar sbar) {
				var state = GetScrollBarState(sbar.Thumb);

				var vsbar = sbar as VerticalScrollbar;
				// A single track call covers the whole bar rectangle: the lower track for vertical
				// bars and the left track for all others.
				if(vsbar != null) {
					ScrollBarRenderer.DrawLowerVerticalTrack(g, sbar.Rect, state);
					return;
				}
				ScrollBarRenderer.DrawLeftHorizontalTrack(g, sbar.Rect, state);
			}

			#endregion

			static ScrollBarArrowButtonState GetArrowButtonState(ScrollbarButton button) {
				int tbase;
				switch(button.Type) {
				case ScrollButton.Up:
					tbase = 0;
					break;
				case ScrollButton.Down:
					tbase = 4;
					break;
				case ScrollButton.Left:
					tbase = 8;
					break;
				case ScrollButton.Right:
					tbase = 12;
					break;
				default:
					// Button types other than the four directions throw ArgumentException.
					throw new ArgumentException(
						String.Format("{0}: unsupported button type.", button.Type));
				}

				int offset;
				// Disabled outranks pushed, which outranks highlighted.
				if(button.IsDisabled) offset = 3;
				else if(button.IsPushed) offset = 2;
				else if(button.IsHighlighted) offset = 1;
				else offset = 0;

				// Enum.GetValues returns the states sorted by value, with each direction listing
				// normal, hot, pressed and disabled in turn. So tbase picks the direction and
				// offset picks the state; a pushed Left button gives 8 + 2 = 10, which is
				// LeftPressed.
				var values = Enum.GetValues(typeof(ScrollBarArrowButtonState));
				var rc = (ScrollBarArrowButtonState)values.GetValue(tbase + offset);
				return rc;
			}

			static ScrollBarState GetScrollBarState(ScrollbarButton button) {
				if(button.IsDisabled) return ScrollBarState.Disabled;
				if(button.IsPushed) return ScrollBarState.Pressed;
				if(button.IsHighlighted) return ScrollBarState.Hot;
				return ScrollBarState.Normal;
			}

			static ComboBoxState GetComboBoxState(ComboButton button) {
				if(button.IsDisabled) return ComboBoxState.Disabled;
				// Unlike the scrollbar states, highlighted is tested before pushed here, so a
				// button that is both draws as Hot.
				if(button.IsHighlighted) return ComboBoxState.Hot;
				if(button.IsPushed) return ComboBoxState.Pressed;
				return ComboBoxState.Normal;
			}

			static CheckBoxState GetCheckBoxState(InnerCheckBox checkBox) {
				int tbase;
				switch(checkBox.State) {
				case CheckState.Unchecked:
					tbase = 0;
					break;
				case CheckState.Checked:
					tbase = 4;
					break;
				case CheckState.Indeterminate:
					tbase = 8;
					break;
				default:
					throw new ArgumentException(
						String.Format("{0}: Unsupported check-box state", checkBox.State));
				}

				int offset;
				if(checkBox.IsDisabled) offset = 3;
				else if(checkBox.IsPushed) offset = 2;
				else if(checkBox.IsHighlighted) offset = 1;
				else offset = 0;

				// Same indexing as the arrow buttons, with unchecked, checked and mixed groups of
				// four; an indeterminate highlighted box gives 8 + 1 = 9, which is MixedHot.
				var values = Enum.GetValues(typeof(CheckBoxState));
				var rc = (CheckBoxState)values.GetValue(tbase + offset);
				return rc;
			}
		}
	}
}
