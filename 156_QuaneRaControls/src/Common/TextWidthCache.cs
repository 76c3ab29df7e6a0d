/*
 * Keeps one node's measured text width and measures it again only when the text hash or the font's
 * family, style, height or point size changes, so repeated layout passes skip the style's text
 * measurement. GetWidth works out the text and font, and IsUpdateNeeded compares them with the
 * cached values.
 */
using System;
using System.Drawing;
using QuaneRaControls.Styles;

namespace QuaneRaControls.Common
{
	internal class TextWidthCache
	{
		private readonly TreeNode _node;
		private int _cachedTextHash;
		private FontComparer _cachedFont;
		private int _cachedTextWidth;

		internal TextWidthCache(TreeNode node)
		{
			_node = node;
			_cachedTextHash = 0;
			_cachedFont = null;
			_cachedTextWidth = -1;
		}

		public int GetWidth(Graphics g, VisualStyle activeStyle, ListViewBase.DrawInfo dinfo)
		{
			string text;

			if (dinfo.Column != null && dinfo.Node is ITreeNodeExt)
			{
				var tnUnicode = (ITreeNodeExt)_node;
				text = tnUnicode.GetColumnText(dinfo.Column.ID);
			}
			else
			{
				text = dinfo.View.GetNodeText(_node);
			}
			// Null text becomes empty, so IsUpdateNeeded always gets a real string to hash.
			text = text ?? string.Empty;

			Font font = activeStyle.GetFont(dinfo);

			if (IsUpdateNeeded(text, font))
			{
				// Only the hash is kept, so a new string with an equal hash reuses the old width.
				_cachedTextHash = text.GetHashCode();
				_cachedFont = new FontComparer(font);
				_cachedTextWidth = activeStyle.GetTextWidth(g, text, dinfo);
			}

			return _cachedTextWidth;
		}

		private bool IsUpdateNeeded(string newText, Font newFont)
		{
			if (newText == null)
			{
				if (_cachedTextHash != 0)
					return true;
			}
			else if (newText.GetHashCode() != _cachedTextHash)
				return true;

			if (!_cachedFont.Equals(newFont))
				return true;

			return false;
		}

		#region Nested types

		/// <summary>
		/// Copies the font values that Equals compares, so a different Font instance with the same
		/// family, style, height and size counts as equal, while GetHashCode stays reference-based.
		/// </summary>
		private class FontComparer
		{
			private readonly float height;
			private readonly float sizePt;
			private readonly FontFamily family;
			private readonly FontStyle style;

			internal FontComparer(Font original)
			{
				family = original.FontFamily;
				height = original.Height;
				sizePt = original.SizeInPoints;
				style = original.Style;
			}

			public override bool Equals(object obj)
			{
				if (!(obj is Font)) return false;
				var f = (Font)obj;
				if (style != f.Style)
					return false;
				if (family != f.FontFamily)
					return false;
				if (height != f.Height || sizePt != f.SizeInPoints)
					return false;

				return true;
			}

			public override int GetHashCode()
			{
				return base.GetHashCode();
			}
		}
		#endregion Nested types
	}
}
