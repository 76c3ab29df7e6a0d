/*
 * Supplies the application's images through one lazily created shared instance. Image enum values
 * map straight to strip indices, and a few special images load as embedded resources from this
 * class's own assembly.
 */
using System.Windows.Forms;
using EltaNor.Common;
using EltaNor.CommonObjectModel;
using AlnoLix.Tree;
using System.Drawing;
using System.Reflection;
using EltaNor.DatabaseInterfaces;

namespace EltaNor.Controls
{
	public class ImageManager : QuateTo.Tools.ImageManager<EltaNor.Common.Images>
	{
		static private ImageManager instance;
		static public ImageManager Singleton
		{
			get
			{
				// The instance is created on first access and reused afterwards.
				if (instance == null)
				{
					instance = new ImageManager();
				}
				return instance;
			}
		}

		public Image GetImage(SpecialImages imageID)
		{
			string fileName = null;

			switch (imageID)
			{
				case SpecialImages.PrintWizard:
					fileName = "PrintWizard.png";
					break;

				case SpecialImages.TorvodexLogo:
					fileName = "logo.png";
					break;
			}

			// The resource name is the assembly name, then ".Resources.", then the file, e.g.
			// "<assembly>.Resources.PrintWizard.png".
			return LoadImage(
				string.Format("{0}.Resources.{1}",
					GetType().Assembly.GetName().Name, fileName));
		}

		/// <summary>
		/// The size index of the strips GetImage(image, size) reads: the strips have one colour depth
		/// (32 bit), so the 16 pixel strip.
		/// </summary>
		public int ColorDepth
		{
			get { return 0; }
		}

		protected override Assembly ResourceAssembly
		{
			get { return GetType().Assembly; }
		}

		protected override int GetIndex(Common.Images image)
		{
			// Each enum value is its own strip index.
			return (int)image;
		}
	}
}
