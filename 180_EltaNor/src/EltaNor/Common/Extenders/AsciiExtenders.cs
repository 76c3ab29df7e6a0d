using System.Text;

namespace EltaNor.Common.Extenders
{
    /// <summary>
    /// Text to and from its ASCII bytes.
    /// </summary>
    public static class AsciiExtenders
    {
        public static byte[] EncodeToASCII(this string text)
        {
            return Encoding.ASCII.GetBytes(text);
        }

        public static string DecodeFromASCII(this byte[] buffer, int count)
        {
            return Encoding.ASCII.GetString(buffer, 0, count);
        }
    }
}
