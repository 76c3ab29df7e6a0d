/*
 * Creates the writer implementations. The file variant checks the filename with ArgumentValidator
 * before the file is created or truncated.
 */
using ZalneZa.Common.Validation;


namespace ZalneZa.Common.Console.Help.Writers
{
	public static class KnownWriters
	{
		public static IWriter CreateConsoleWriter()
		{
			return new ConsoleWriter();
		}

		public static IWriter CreateFileWriter(string filename)
		{
			ArgumentValidator.IsValidFileName("filename", filename);
			
			return new FileWriter(filename);
		}
	}
}
