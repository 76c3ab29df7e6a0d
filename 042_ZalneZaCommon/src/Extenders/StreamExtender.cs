using System;
using System.IO;
using ZalneZa.Common.Validation;

namespace ZalneZa.Common.Extenders
{
	public static class StreamExtender
	{
		/// <summary>Save the stream data to a file.</summary>
		/// <param name="input">Stream to save.</param>
		/// <param name="filename">Name of file to save stream to.</param>
		public static void SaveToFile(this Stream input, string filename)
		{
			// Sets Position to 0, so input must be seekable; an existing file is overwritten.
			ArgumentValidator.IsNotNullOrEmpty("filename", filename);
			input.Position = 0;
			//We are using the using statement to ensure that the resources are cleaned up
			using (FileStream directoryStream = File.Create(filename))
			{
				input.CopyTo(directoryStream);
			}
		}

		/// <summary>Method to copy the contents of the stream to a byte array.</summary>
		/// <returns>Bytearray containing the stream data.</returns>
		public static byte[] ToArray(this Stream input)
		{
			// A null input yields null rather than an empty array.
			byte[] retVal = null;
			if (input != null)
			{
				MemoryStream memstream = new MemoryStream();
				var buffer = new byte[1024];
				var bytesRead = 0;

				// Reads from the current position, unlike SaveToFile which rewinds first.
				while ((bytesRead = input.Read(buffer, 0, buffer.Length)) > 0)
					memstream.Write(buffer, 0, bytesRead);

				retVal = memstream.ToArray();
			}
			return retVal;
		}
	}
}
