/*
 * Serves images and icons from resources embedded in this assembly through one shared instance.
 * Static getters read a resource name from Instance's protected name properties and pass it to
 * LoadImage or LoadIcon, which cache results by name in dictionaries. Subclasses set the icon
 * names in their constructor and assign Instance, while the base constructor sets the refresh,
 * search and properties names. A failed lookup or decode gives null instead of throwing.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Reflection;

namespace ZalneZa.Repository.SsoProvider
{
	internal class Images
	{
		/// <summary>
		/// The cache is keyed by resource name; an entry is added only after a successful load, so
		/// names that failed are tried again on each call.
		/// </summary>
		private Dictionary<string, Image> _images;
		private Dictionary<string, Icon> _icons;
		
		protected Images() 
		{
			_images = new Dictionary<string, Image>();
			_icons = new Dictionary<string, Icon>();
			
			RefreshImageName = "Refresh_16.png";
			SearchImageName = "Search_16.png";
			PropertiesImageName = "Properties_16.png";
		}

		#region Images
		public static Image Provider
		{
			get { return Instance.LoadImage(Instance.ProviderIconName); }
		}

		public static Image ProviderLarge
		{
			get { return Instance.LoadImage(Instance.ProviderLargeIconName); }
		}

		public static Image Group
		{
			get { return Instance.LoadImage(Instance.GroupIconName); }
		}

		public static Image GroupLarge
		{
			get { return Instance.LoadImage(Instance.GroupLargeIconName); }
		}

		public static Image User
		{
			get { return Instance.LoadImage(Instance.UserIconName); }
		}

		public static Image UserLarge
		{
			get { return Instance.LoadImage(Instance.UserLargeIconName); }
		}

		public static Icon ProviderIcon
		{
			get { return Instance.LoadIcon(Instance.ProviderIconName); }
		}

		public static Icon ProviderLargeIcon
		{
			get { return Instance.LoadIcon(Instance.ProviderLargeIconName); }
		}

		public static Icon GroupIcon
		{
			get { return Instance.LoadIcon(Instance.GroupIconName); }
		}

		public static Icon GroupLargeIcon
		{
			get { return Instance.LoadIcon(Instance.GroupLargeIconName); }
		}

		public static Icon UserIcon
		{
			get { return Instance.LoadIcon(Instance.UserIconName); }
		}

		public static Icon UserLargeIcon
		{
			get { return Instance.LoadIcon(Instance.UserLargeIconName); }
		}

		public static Image Refresh
		{
			get { return Instance.LoadImage(Instance.RefreshImageName); }
		}

		public static Image Search
		{
			get { return Instance.LoadImage(Instance.SearchImageName); }
		}

		public static Image Properties
		{
			get { return Instance.LoadImage(Instance.PropertiesImageName); }
		}

		/// <summary>
		/// Null until a subclass assigns it; every static getter dereferences it, so reading a
		/// getter before that throws NullReferenceException.
		/// </summary>
		protected static Images Instance { get; set; }

		#endregion
		#region Protected

		protected string ProviderIconName { get; set; }

		protected string ProviderLargeIconName { get; set; }

		protected string GroupIconName { get; set; }

		protected string GroupLargeIconName { get; set; }

		protected string UserIconName { get; set; }

		protected string UserLargeIconName { get; set; }

		protected string RefreshImageName { get; set; }

		protected string SearchImageName { get; set; }

		protected string PropertiesImageName { get; set; }

		protected Icon LoadIcon(string name)
		{
			Icon icon = null;
			// Icons are built from the cached bitmap. If the image is missing, bitmap is null, the
			// GetHicon call throws, and the catch leaves icon null without caching it.
			if (name != null && !_icons.TryGetValue(name, out icon))
			{
				try
				{
					Bitmap bitmap = LoadImage(name) as Bitmap;
					icon = Icon.FromHandle(bitmap.GetHicon());
					_icons.Add(name, icon);
				}
				catch
				{
				}
			}
			return icon;
		}

		protected Image LoadImage(string name)
		{
			Image image = null;
			if (name != null && !_images.TryGetValue(name, out image))
			{
				try
				{
					// GetResourceStream returns null for an unknown name; then nothing is cached
					// and null is returned.
					Stream stream = GetResourceStream(name);
					if (stream != null)
					{
						image = new Bitmap(stream);
						_images.Add(name, image);
					}
				}
				catch
				{
				}
			}
			return image;
		}

		private static Stream GetResourceStream(string resourceName)
		{
			if (string.IsNullOrEmpty(resourceName))
			{
				return null;
			}

			try
			{
				Assembly assembly = Assembly.GetExecutingAssembly();
				// Example: in an assembly named Foo, "Search_16.png" becomes
				// "Foo.Resources.Search_16.png".
				string name = string.Format("{0}.Resources.{1}", assembly.GetName().Name, resourceName);
				return assembly.GetManifestResourceStream(name);
			}
			catch
			{
			}

			return null;
		} 
		#endregion
	}
}
