/*
 * Caches images and icons read from embedded resources named after the assembly plus ".Resources."
 * plus the file name. The static icon properties go through a shared protected instance, whose
 * protected name fields choose the resource. This class assigns neither the instance nor the
 * names, so both must be set before a property is read. LoadIcon builds its icon from the bitmap
 * LoadImage returns, and both methods cache by name. Failures yield null and are not cached, so
 * the next request tries again.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace AlnoLix.SsoProvider
{
	internal class Images
	{
		protected static Images instance;

		private Dictionary<string, Image> images;
		private Dictionary<string, Icon> icons;
		protected string providerIconName;
		protected string providerLargeIconName;
		protected string groupIconName;
		protected string groupLargeIconName;
		protected string userIconName;
		protected string userLargeIconName;

		protected Images()
		{
			images = new Dictionary<string, Image>();
			icons = new Dictionary<string, Icon>();
		}

		public static Icon Provider
		{
			get { return instance.LoadIcon(instance.providerIconName); }
		}

		public static Icon ProviderLarge
		{
			get { return instance.LoadIcon(instance.providerLargeIconName); }
		}

		public static Icon Group
		{
			get { return instance.LoadIcon(instance.groupIconName); }
		}

		public static Icon GroupLarge
		{
			get { return instance.LoadIcon(instance.groupLargeIconName); }
		}

		public static Icon User
		{
			get { return instance.LoadIcon(instance.userIconName); }
		}

		public static Icon UserLarge
		{
			get { return instance.LoadIcon(instance.userLargeIconName); }
		}

		protected Icon LoadIcon(string name)
		{
			Icon res;
			if (!icons.TryGetValue(name, out res))
			{
				try
				{
					Bitmap bmp = LoadImage(name) as Bitmap;
					// If LoadImage returns null or a non-Bitmap image, bmp is null and the
					// resulting exception is caught, so res stays null.
					res = Icon.FromHandle(bmp.GetHicon());
					icons.Add(name, res);
				}
				catch
				{
					// Do not care
				}
			}
			return res;
		}

		protected Image LoadImage(string name)
		{
			Image res;

			if (!images.TryGetValue(name, out res))
			{
				try
				{
					Stream stream = GetResourceStream(name);
					if (stream != null)
					{
						res = new Bitmap(stream);
						images.Add(name, res);
					}
				}
				catch
				{
					// Do not care
				}
			}
            return res;
		}

		private static Stream GetResourceStream(String resourceName)
		{
			// A null or empty name returns null before any lookup.
			if (String.IsNullOrEmpty(resourceName))
				return null;

			try
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				// Example: in an assembly named Lib, the name group.bmp resolves to the resource
				// Lib.Resources.group.bmp.
				return assembly.GetManifestResourceStream(String.Format(@"{0}.Resources.{1}", assembly.GetName().Name, resourceName));
			}
			catch
			{
				// Do not care
			}
			return null;
		}
	}
}
