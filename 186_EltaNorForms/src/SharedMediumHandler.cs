using System;
using System.IO;
using System.Drawing.Imaging;
using QuateTo.ObjectModel;

namespace EltaNor.Forms
{
    /// <summary>
    /// Вспомогательный класс, обеспечивающий работу с трафаретами.
    /// </summary>
    public static class SharedMediumHandler
    {
        /// <summary>
        /// Возвращает изображение трафарета как изображение.
        /// </summary>
        /// <param name="sharedMedium">Трафарет.</param>
        /// <returns>Изображение или null, если трафарет не является изображением.</returns>
        public static System.Drawing.Image ConvertToImage(ISharedMedium sharedMedium)
        {
            // Only media of type Image become images; any other type returns null.
            if (sharedMedium.Type == SharedMediumType.Image)
                return StreamToImage(sharedMedium.Stream);

            return null;
        }

        /// <summary>
        /// Создает объект System.Drawing.Image из потока.
        /// </summary>
        /// <param name="stream">Поток.</param>
        /// <returns>Изображение.</returns>
        public static System.Drawing.Image StreamToImage(System.IO.Stream stream)
        {
            // GDI+ needs the stream to stay open for as long as the image is used, so the caller
            // should not close it early.
            return System.Drawing.Image.FromStream(stream);
        }

        /// <summary>
        /// Создает массив байтов, в котором содержатся данные объекта
        /// System.Drawing.Image.
        /// </summary>
        /// <param name="image">Изображение.</param>
        /// <returns>Массив байтов с данными изображения.</returns>
        public static byte[] ImageToStream(System.Drawing.Image image)
        {
            MemoryStream stream = new MemoryStream();
            ImageFormat format = image.RawFormat;
            // Images built in memory report MemoryBmp, which has no encoder, so they are saved as
            // BMP; other images keep their original format.
            if (format == null || format.Guid == ImageFormat.MemoryBmp.Guid)
                format = ImageFormat.Bmp;
            image.Save(stream, format);
            return stream.ToArray();
        }
    }
}
