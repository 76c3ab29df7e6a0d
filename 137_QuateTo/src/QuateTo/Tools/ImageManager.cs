using System;
using System.Collections.Generic;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace QuateTo.Tools
{
    /// <summary>
    /// Loads the images of <typeparamref name="T"/> from image strips embedded in ResourceAssembly as
    /// "&lt;assembly&gt;.Images.&lt;T&gt;&lt;height&gt;.png": one strip per size (0: 16, 1: 24, 2: 32
    /// pixels high), square images side by side, GetIndex giving the position.
    /// </summary>
    public abstract class ImageManager<T>
    {
        private static readonly int[] Heights = { 16, 24, 32 };
        private readonly Dictionary<int, ImageList> _imageLists = new Dictionary<int, ImageList>();

        protected abstract Assembly ResourceAssembly { get; }

        protected abstract int GetIndex(T image);

        public Image GetImage(T image)
        {
            return GetImage(image, 0);
        }

        public Image GetImage(T image, int size)
        {
            return GetImageList(size).Images[GetIndex(image)];
        }

        /// <summary>The image of the first size as an icon.</summary>
        public Icon GetImageAsIcon(T image)
        {
            IntPtr hIcon = ((Bitmap)GetImage(image)).GetHicon();
            try
            {
                using (Icon icon = Icon.FromHandle(hIcon))
                    return (Icon)icon.Clone();
            }
            finally
            {
                // The icon handle is a native HICON only on Windows.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    WinApi.DestroyIcon(hIcon);
            }
        }

        /// <summary>The images of the first (smallest) size.</summary>
        public ImageList ImageList
        {
            get { return GetImageList(0); }
        }

        public ImageList GetImageList(int size)
        {
            ImageList imageList;
            if (!_imageLists.TryGetValue(size, out imageList))
            {
                string name = string.Format("{0}.Images.{1}{2}.png", ResourceAssembly.GetName().Name, typeof(T).Name, Heights[size]);
                Image strip = LoadImage(name);
                imageList = new ImageList();
                imageList.ImageSize = new Size(strip.Height, strip.Height);
                imageList.ColorDepth = ColorDepth.Depth32Bit;
                imageList.Images.AddStrip(strip);
                _imageLists.Add(size, imageList);
            }
            return imageList;
        }

        /// <summary>
        /// Loads an embedded image by its full manifest resource name.
        /// </summary>
        protected Image LoadImage(string resourceName)
        {
            return Image.FromStream(ResourceAssembly.GetManifestResourceStream(resourceName));
        }
    }
}
