using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Collections.Generic;

namespace ZalneZa.Common.UserInterface
{
	/// <summary>
	/// Abstract Class for loading and managing image lists.
	/// </summary>
	/// <remarks>
	/// Image strips are designed so as to use minimal number of
	/// resources - few image lists (S, M, L), for all images. An image list
	/// is an array of same-size images, and a strip is an array of 
	/// images that share same size but are of arbitrary width.
	/// For simplicity, an image strip is a wider image of exactly the same height as an image list.
	/// </remarks>
	/// <typeparam name="T">Image identifier (type of object that an image represents).</typeparam>
	public abstract class ImageManager<T>
	{
		//*************************************************
		#region Nested Types
		//*************************************************

		/// <summary>
		/// Size of an image.
		/// </summary>
		public enum ImageSize 
		{ 
			/// <summary>
			/// The values 0, 1 and 2 double as indexes into ImageLists and must match the order in
			/// which Load adds the lists.
			/// </summary>
			Small, Medium, Large
		};

		//*************************************************
		#endregion Nested Types

		//*************************************************
		#region Properties - Public
		//*************************************************

		/// <summary>
		/// Gets the image list of small-size images.
		/// </summary>
		public ImageList ImageList
		{
			get
			{
				Load();
				// Null if the subclass names no small strip or the strip failed to load.
				return ImageLists[0];
			}
		}

		/// <summary>
		/// Gets the image list by size.
		/// </summary>
		public ImageList GetImageList(ImageSize imageSize)
		{
			Load();
			return ImageLists[(int)imageSize];
		}

		//*************************************************
		#endregion Properties - Public

		//*************************************************
		#region Methods - Public
		//*************************************************

		/// <summary>
		/// Gets the image associated with an identifier.
		/// </summary>
		/// <param name="image">Image identifier.</param>
		/// <returns>Gets the image from the small image list.</returns>
		public Image GetImage(T image)
		{
			Load();
			// An index outside the strip throws from the image collection; it never yields null.
			return ImageLists[0].Images[GetIndex(image)];
		}

		/// <summary>
		/// Gets the image associated with an identifier.
		/// </summary>
		/// <param name="image">Model that an image represents.</param>
		/// <param name="imageSize">Size of the desired image.</param>
		/// <returns>Gets the image from the image list of the specified size.</returns>
		public Image GetImage(T image, ImageSize imageSize)
		{
			Load();
			return ImageLists[(int)imageSize].Images[GetIndex(image)];
		}

		/// <summary>
		/// Gets the image associated with an identifier as System.Drawing.Icon.
		/// </summary>
		/// <param name="image">Model that an image represents.</param>
		/// <returns>Gets the image from the small image list.</returns>
		public Icon GetImageAsIcon(T image)
		{
			Image img = GetImage(image);
			if (img == null)
				return null;

			IntPtr hIcon = (img as Bitmap).GetHicon();
			try
			{
				using (Icon icon = Icon.FromHandle(hIcon))
					return (Icon)icon.Clone();
			}
			finally
			{
				// The icon handle is a native HICON only on Windows.
				if (Environment.OSVersion.Platform == PlatformID.Win32NT)
					QuateTo.Tools.WinApi.DestroyIcon(hIcon);
			}
		}

		/// <summary>
		/// Gets the abstract value for a specific model type.
		/// </summary>
		/// <param name="image">Object instance that the requested image represents.</param>
		/// <returns>Index of the image in the image list.</returns>
		/// <remarks>
		/// Example:
		/// <code>
		/// protected override int GetIndex(MyClass model)
		/// {
		///		if (model is MyClassSubType)
		///			return 2;
		///		return (int)model.SomeValue;
		/// }
		/// </code>
		/// </remarks>
		protected abstract int GetIndex(T image);
		
		//*************************************************
		#endregion Methods - Public

		//*************************************************
		#region Properties - Protected
		//*************************************************

		protected List<ImageList> ImageLists
		{
			get;
			set;
		}

		/// <summary>
		/// Gets abstract assembly that contains resources.
		/// </summary>
		/// <remarks>
		/// Typically, this is Assembly.GetExecutingAssembly();
		/// </remarks>
		protected abstract System.Reflection.Assembly ResourceAssembly
		{
			get;
		}

		/// <summary>
		/// Gets the full resource name of the image strip in the specified size.
		/// </summary>
		/// <param name="size">Size of the image strip</param>
		/// <returns>Full resource name to be passed to ResourceAssembly.GetManifestResourceStream().
		/// If null is returned, no list of images is loaded.</returns>
		/// <remarks>
		/// Typically, full resource name is in the format "&lt;AssemblyName&gt;.Resources.&lt;ImageStripName&gt;.png".
		/// </remarks>
		protected abstract string GetImageStripName(ImageSize size);

		/// <summary>
		/// Gets image by zero-based index in the image strip.
		/// </summary>
		/// <param name="index">Zero-based index in the image strip</param>
		/// <param name="imageSize">Size of the image strip</param>
		/// <returns>The image from the image list of the specified size</returns>
		protected Image GetImage(int index, ImageSize imageSize)
		{
			Load();
			// The index is the image's position in the strip, counted from the left.
			return ImageLists[(int)imageSize].Images[index];
		}

		/// <summary>
		/// Gets an individual image without using an image list, typically from the embedded ResourceAssembly resource.
		/// </summary>
		/// <param name="resourceName">Resource name (typically, including the file extension).</param>
		/// <returns>A .NET Image object loaded from the ResourceAssembly</returns>
		protected Image LoadImage(string resourceName)
		{
			// A missing resource gives a null stream and Image.FromStream throws; unlike
			// LoadImageStrip, nothing is caught here.
			return Image.FromStream(ResourceAssembly.GetManifestResourceStream(resourceName));
		}

		//*************************************************
		#endregion Properties - Protected

		//*************************************************
		#region Private members
		//*************************************************

		private void Load()
		{
			// Built once on first use; a strip that failed to load stays null and is never
			// retried.
			if (ImageLists == null)
			{
				ImageLists = new List<ImageList>();

				string resourceName;

				resourceName = GetImageStripName(ImageSize.Small);
				// Exactly three entries are always added in enum order; null placeholders keep
				// indexes aligned when a size is absent.
				ImageLists.Add(String.IsNullOrEmpty(resourceName) ?
					null : LoadImageStrip(resourceName));

				resourceName = GetImageStripName(ImageSize.Medium);
				ImageLists.Add(String.IsNullOrEmpty(resourceName) ?
					null : LoadImageStrip(resourceName));

				resourceName = GetImageStripName(ImageSize.Large);
				ImageLists.Add(String.IsNullOrEmpty(resourceName) ?
					null : LoadImageStrip(resourceName));
			}
		}

		/// <summary>
		/// Loads an image strip from the specified resource.
		/// </summary>
		/// <param name="resourceName">Resource to load image strip from.</param>
		/// <returns>An image list with images stored horizontally.</returns>
		private ImageList LoadImageStrip(string resourceName)
		{
			// Any failure, including a missing resource, yields a null list rather than an
			// exception.
			try
			{
				Image imagesStrip = Image.FromStream(ResourceAssembly.GetManifestResourceStream(resourceName));

				if (imagesStrip != null)
				{
					ImageList imageList = new ImageList();
					// Cells are square with the strip's height as their side: a strip 160 wide and
					// 16 high gives ten 16x16 images.
					imageList.ImageSize = new Size(imagesStrip.Height, imagesStrip.Height);
					imageList.ColorDepth = ColorDepth.Depth32Bit;
					imageList.TransparentColor = Color.Transparent;
					imageList.Images.AddStrip(imagesStrip);
					return imageList;
				}
			}
			catch
			{
			}
			return null;
		}

		//*************************************************
		#endregion Private members
	}
}
