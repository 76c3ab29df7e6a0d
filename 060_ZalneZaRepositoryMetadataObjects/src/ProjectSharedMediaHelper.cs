using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Threading;
using System.Linq;
using ZalneZa.Common.Validation;
using Svg;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>The helper methods for working with <see cref="ProjectSharedMedia"/> objects.</summary>
    public static class ProjectSharedMediaHelper
    {
        /// <summary>
        /// Keys are lowercase and have no dot, which matches the normalisation in
        /// FromFileExtension. Jpeg has two keys.
        /// </summary>
        static ProjectSharedMediaHelper()
        {
            _types = new Dictionary<string, ProjectSharedMediaImageType>();
            _types.Add("bmp", ProjectSharedMediaImageType.Bitmap);
            _types.Add("gif", ProjectSharedMediaImageType.Gif);
            _types.Add("ico", ProjectSharedMediaImageType.Icon);
            _types.Add("jpg", ProjectSharedMediaImageType.Jpeg);
            _types.Add("jpeg", ProjectSharedMediaImageType.Jpeg);
            _types.Add("png", ProjectSharedMediaImageType.Png);
            _types.Add("svg", ProjectSharedMediaImageType.Svg);

        }

        /// <summary>Gets the list of supported extensions.</summary>
        public static IEnumerable<string> SupportedExtensions
        {
            get
            {
                return _types.Keys;
            }
        }

        /// <summary>Gets the extension for the media type.</summary>
        /// <param name="type">The type.</param>
        /// <returns>The extension for the media type.</returns>
        public static string Extension(this ProjectSharedMediaImageType type)
        {
            // Jpeg maps back to "jpg", its first insertion. A type with no key, such as Unknown,
            // makes First throw InvalidOperationException.
            return _types.First(p => p.Value == type).Key;
        }

        /// <summary>Gets the media type according to the specified file extension.</summary>
        /// <param name="file">Path to the media file.</param>
        /// <returns>The media type.</returns>
        /// <exception cref="ArgumentNullException">The file is null or empty.</exception>
        public static ProjectSharedMediaImageType FromFileExtension(string file)
        {
            ArgumentValidator.IsNotNullOrEmpty(nameof(file), file);
            
            string extension = Path.GetExtension(file);
            if (!string.IsNullOrEmpty(extension))
            {
                // Lowercasing the extension makes "photo.PNG" match "png". A name with no
                // extension, such as "README", returns Unknown.
                extension = extension.Replace(".", string.Empty).ToLower();
                ProjectSharedMediaImageType result;
                if (_types.TryGetValue(extension, out result))
                {
                    return result;
                }
            } 

            return ProjectSharedMediaImageType.Unknown;
        }

        /// <summary>Gets the media type according the data signatures.</summary>
        /// <param name="file">Path to the file.</param>
        /// <returns>The media type.</returns>
        /// <exception cref="ArgumentNullException">The file is null or empty.</exception>
        public static ProjectSharedMediaImageType FromFileData(string file)
        {
            ArgumentValidator.IsNotNullOrEmpty(nameof(file), file);
            using (Stream stream = File.OpenRead(file))
            {
                return FromFileData(stream);
            }
        }

        /// <summary>Gets the media type according the data signatures.</summary>
        /// <param name="stream">The input stream.</param>
        /// <returns>The media type.</returns>
        /// <exception cref="ArgumentNullException">The stream is null.</exception>
        public static ProjectSharedMediaImageType FromFileData(Stream stream)
        {
            ArgumentValidator.IsNotNull(nameof(stream), stream);
            
#pragma warning disable
            // Bitmap formats are tried first. Any decode failure falls through to the SVG attempt,
            // but a decoded raster of an unlisted format returns Unknown at once.
            long start = stream.CanSeek ? stream.Position : 0;
            Image image = null;
            try
            {
                // The decoded image is disposed in finally, and the stream is left positioned wherever
                // GDI+ stopped reading.
                image = Image.FromStream(stream);
                if (ImageFormat.Bmp.Equals(image.RawFormat))
                {
                    return ProjectSharedMediaImageType.Bitmap;
                }

                if (ImageFormat.Gif.Equals(image.RawFormat))
                {
                    return ProjectSharedMediaImageType.Gif;
                }

                if (ImageFormat.Icon.Equals(image.RawFormat))
                {
                    return ProjectSharedMediaImageType.Icon;
                }

                if (ImageFormat.Jpeg.Equals(image.RawFormat))
                {
                    return ProjectSharedMediaImageType.Jpeg;
                }

                if (ImageFormat.Png.Equals(image.RawFormat))
                {
                    return ProjectSharedMediaImageType.Png;
                }

                return ProjectSharedMediaImageType.Unknown;
            }
            catch
            {
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }

            // The thread culture is saved and restored in finally, so SVG parsing cannot leave it
            // changed for the caller.
            var culture = Thread.CurrentThread.CurrentCulture;
            try
            {
                try
                {
                    // A seekable stream is rewound after the raster attempt. A non-seekable stream
                    // can make SVG detection fail even for valid SVG.
                    if (stream.CanSeek)
                    {
                        stream.Position = start;
                    }

                    SvgDocument document = SvgDocument.Open<SvgDocument>(stream);
                    if (document != null)
                    {
                        return ProjectSharedMediaImageType.Svg;
                    }
                }
                catch
                {
                }
            }
            finally
            {
                Thread.CurrentThread.CurrentCulture = culture;
            }

            return ProjectSharedMediaImageType.Unknown;
        }

        /// <summary>Determines whether the file is supported.</summary>
        /// <param name="file">The file name.</param>
        /// <returns>if the file is supported return <c>true</c>; otherwise <c>false</c>.</returns>
        public static bool IsSupported(string file)
        {
#pragma warning disable
            // The file is opened and decoded, so a missing file throws here rather than returning
            // false.
            return FromFileData(file) != ProjectSharedMediaImageType.Unknown;
#pragma warning restore
        }

        private static Dictionary<string, ProjectSharedMediaImageType> _types;
    }
}
