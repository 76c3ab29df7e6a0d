using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;
using QuateTo.Controls;
using QuateTo.Tools;

namespace QuaneRaControls
{
	/// <summary>
	/// A check box a ListViewTree draws in a CheckBox cell: its place, its state (read from the
	/// node through the provider) and the check image the style draws.
	/// </summary>
	internal class InnerCheckBox
	{
		/// <summary>Gives the check state of the cell the box stands for.</summary>
		internal interface ICheckStateProvider
		{
			CheckState GetState();
		}

		private readonly ListViewBase.VisibleNode _node;
		private readonly ICheckStateProvider _provider;

		public InnerCheckBox(ListViewBase.VisibleNode node, ICheckStateProvider provider)
		{
			_node = node;
			_provider = provider;
		}

		public Point Location { get; set; }

		public CheckState State
		{
			get { return _provider.GetState(); }
		}

		public Image Image
		{
			get
			{
				CommonImages image = State == CheckState.Checked ? CommonImages.CheckOn
					: State == CheckState.Indeterminate ? CommonImages.CheckSemi : CommonImages.CheckOff;
				return CommonImageManager.Singleton.GetImage(image);
			}
		}

		public Rectangle Rect
		{
			get { return new Rectangle(Location, Image.Size); }
		}

		/// <summary>No attributes: the image is drawn as it is.</summary>
		public ImageAttributes ImageAttributes
		{
			get { return null; }
		}

		public bool IsDisabled
		{
			get { return _node != null && _node.Node != null && _node.Node.Disabled; }
		}

		public bool IsPushed { get { return false; } }

		public bool IsHighlighted { get { return false; } }
	}
}
