/*
 * Console harness that checks CsvHelper's Parse and Build against fixed tables of line/field pairs
 * under three settings. RunTest builds the tables and runs each one through TestParse (line to
 * fields) and TestBuild (fields to line). Every Line is therefore both an input to Parse and the
 * expected output of Build. Each unit prints an OK or FAIL line numbered by its position, with the
 * private Equals overloads deciding the match. Nothing is asserted or thrown, so failures show
 * only on the console.
 */
using System;
using System.Collections.Generic;

namespace ZalneZa.Common.Utils
{
	internal static class CsvHelperTest
	{
		internal static void RunTest()
		{
			// Comma-separated cases in which a quote inside a quoted field is doubled. For
			// example, a line of four quote characters parses to one field holding a single quote:
			// the outer pair delimits the field and the inner pair stands for one quote. Null and
			// empty lines both expect zero fields, and n bare separators expect n+1 empty fields,
			// e.g. ",," gives three.
			var testList = new List<CsvHelperTest.TestUnit>
				               {
					               new CsvHelperTest.TestUnit(null, new String[] {}),
					               new CsvHelperTest.TestUnit(string.Empty, new String[] {}),
					               new CsvHelperTest.TestUnit("\"a,c\"", new[] {"a,c"}),
					               new CsvHelperTest.TestUnit("\"abc\"", new[] {"abc"}),
					               new CsvHelperTest.TestUnit("\"abc,abc\"", new[] {"abc,abc"}),
					               new CsvHelperTest.TestUnit("\" bc\"", new[] {" bc"}),
					               new CsvHelperTest.TestUnit("\"ab \"", new[] {"ab "}),
					               new CsvHelperTest.TestUnit("\"a\"\"c\"", new[] {"a\"c"}),
					               new CsvHelperTest.TestUnit("\"\"\"\"", new[] {"\""}),
					               new CsvHelperTest.TestUnit("\"\"\"\"\"\"", new[] {"\"\""}),
					               new CsvHelperTest.TestUnit(",", new[] {string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit("\",\"", new[] {","}),
					               new CsvHelperTest.TestUnit("\"abc\",", new[] {"abc", string.Empty}),
					               new CsvHelperTest.TestUnit(",\"abc\"", new[] {string.Empty, "abc"}),
					               new CsvHelperTest.TestUnit("\"abc\",\"abc\"", new[] {"abc", "abc"}),
					               new CsvHelperTest.TestUnit("\"ab \",\"abc\"", new[] {"ab ", "abc"}),
					               new CsvHelperTest.TestUnit("\"\"\"bc\",\"ab\"\"\"", new[] {"\"bc", "ab\""}),
					               new CsvHelperTest.TestUnit("\" b \",\" b \"", new[] {" b ", " b "}),
					               new CsvHelperTest.TestUnit("\" b \",\"\"\" c\"", new[] {" b ", "\" c"}),
					               new CsvHelperTest.TestUnit("\"abc\",\"abc\"", new[] {"abc", "abc"}),
					               new CsvHelperTest.TestUnit("\" \"\" \",\"\"\" \"\"\"", new[] {" \" ", "\" \""}),
					               new CsvHelperTest.TestUnit("\",\"\",\",\"\"\",\"\"\"", new[] {",\",", "\",\""}),
					               new CsvHelperTest.TestUnit(",,", new[] {string.Empty, string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit("\"\"\",\"\",\"\"\"", new[] {"\",\",\""}),
					               new CsvHelperTest.TestUnit("\"\",", new[] {string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit(",\"\"", new[] {string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit(",,\"\"", new[] {string.Empty, string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit("\"\",,", new[] {string.Empty, string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit(",\"\",", new[] {string.Empty, string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit(",,\"\"", new[] {string.Empty, string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit("\"\",,\"\"", new[] {string.Empty, string.Empty, string.Empty}),
					               new CsvHelperTest.TestUnit("\"\"\"\",\"\"\"\",\"\"\"\"", new[] {"\"", "\"", "\""}),
					               new CsvHelperTest.TestUnit("\"\"\"\"\"\",\"\"\"\"\"\",\"\"\"\"\"\"", new[] {"\"\"", "\"\"", "\"\""})
				               };

			// Tab-separated cases in which a quote inside a quoted field is preceded by a
			// backslash instead of being doubled. For example, the quoted text a, backslash,
			// quote, c parses to the three characters a, quote, c. A tab inside quotes stays part
			// of the field.
			var processBSList = new List<CsvHelperTest.TestUnit>
				                    {
					                    new CsvHelperTest.TestUnit(null, new String[] {}),
					                    new CsvHelperTest.TestUnit(string.Empty, new String[] {}),
					                    new CsvHelperTest.TestUnit("\"a\tc\"", new[] {"a\tc"}),
					                    new CsvHelperTest.TestUnit("\"abc\"", new[] {"abc"}),
					                    new CsvHelperTest.TestUnit("\"abc\"", new[] {"abc"}),
					                    new CsvHelperTest.TestUnit("\"abc\tabc\"", new[] {"abc\tabc"}),
					                    new CsvHelperTest.TestUnit("\" bc\"", new[] {" bc"}),
					                    new CsvHelperTest.TestUnit("\"ab \"", new[] {"ab "}),
					                    new CsvHelperTest.TestUnit("\"a\\\"c\"", new[] {"a\"c"}),
					                    new CsvHelperTest.TestUnit("\t", new[] {string.Empty, string.Empty}),
					                    new CsvHelperTest.TestUnit("\"\t\"", new[] {"\t"}),
					                    new CsvHelperTest.TestUnit("\"abc\"\t", new[] {"abc", string.Empty}),
					                    new CsvHelperTest.TestUnit("\"abc\"\t\"abc\"", new[] {"abc", "abc"}),
					                    new CsvHelperTest.TestUnit("\"ab \"\t\"abc\"", new[] {"ab ", "abc"}),
					                    new CsvHelperTest.TestUnit("\"ab \"\t\"abc\\\"\"", new[] {"ab ", "abc\""}),
					                    new CsvHelperTest.TestUnit("\" b \"\t\" b \"", new[] {" b ", " b "}),
					                    new CsvHelperTest.TestUnit("\" b \"\t\"\\\" c\"", new[] {" b ", "\" c"}),
					                    new CsvHelperTest.TestUnit("\"abc\"\t\"abc\"", new[] {"abc", "abc"}),
					                    new CsvHelperTest.TestUnit("\" \\\" \"\t\"\\\" \\\"\"", new[] {" \" ", "\" \""}),
					                    new CsvHelperTest.TestUnit("\"\t\\\"\t\"\t\"\\\"\t\\\"\"", new[] {"\t\"\t", "\"\t\""})
				                    };


			// Tab-separated cases that use the doubled-quote rule of testList. A tab inside a
			// quoted field is kept as field text rather than splitting it, e.g. a quoted lone tab
			// gives one field holding a tab.
			var processList = new List<CsvHelperTest.TestUnit>
				                  {
					                  new CsvHelperTest.TestUnit(null, new String[] {}),
					                  new CsvHelperTest.TestUnit(string.Empty, new String[] {}),
					                  new CsvHelperTest.TestUnit("\"a\tc\"", new[] {"a\tc"}),
					                  new CsvHelperTest.TestUnit("\"abc\"", new[] {"abc"}),
					                  new CsvHelperTest.TestUnit("\"abc\tabc\"", new[] {"abc\tabc"}),
					                  new CsvHelperTest.TestUnit("\" bc\"", new[] {" bc"}),
					                  new CsvHelperTest.TestUnit("\"ab \"", new[] {"ab "}),

					                  new CsvHelperTest.TestUnit("\"a\"\"c\"", new[] {"a\"c"}),
					                  new CsvHelperTest.TestUnit("\"\"\"\"", new[] {"\""}),
					                  new CsvHelperTest.TestUnit("\"\"\"\"\"\"", new[] {"\"\""}),
					                  new CsvHelperTest.TestUnit("\t", new[] {string.Empty, string.Empty}),
					                  new CsvHelperTest.TestUnit("\"\t\"", new[] {"\t"}),
					                  new CsvHelperTest.TestUnit("\"abc\"\t", new[] {"abc", string.Empty}),
					                  new CsvHelperTest.TestUnit("\t\"abc\"", new[] {string.Empty, "abc"}),
					                  new CsvHelperTest.TestUnit("\"abc\"\t\"abc\"", new[] {"abc", "abc"}),
					                  new CsvHelperTest.TestUnit("\"ab \"\t\"abc\"", new[] {"ab ", "abc"}),
					                  new CsvHelperTest.TestUnit("\"\"\"bc\"\t\"ab\"\"\"", new[] {"\"bc", "ab\""}),
					                  new CsvHelperTest.TestUnit("\" b \"\t\" b \"", new[] {" b ", " b "}),
					                  new CsvHelperTest.TestUnit("\" b \"\t\"\"\" c\"", new[] {" b ", "\" c"}),
					                  new CsvHelperTest.TestUnit("\"abc\"\t\"abc\"", new[] {"abc", "abc"}),
					                  new CsvHelperTest.TestUnit("\" \"\" \"\t\"\"\" \"\"\"", new[] {" \" ", "\" \""}),
					                  new CsvHelperTest.TestUnit("\"\t\"\"\t\"\t\"\"\"\t\"\"\"", new[] {"\t\"\t", "\"\t\""}),
					                  new CsvHelperTest.TestUnit("\"\"\"\t\"\"\t\"\"\"", new[] {"\"\t\"\t\""}),
					                  new CsvHelperTest.TestUnit("\"\"\"\"\t\"\"\"\"\t\"\"\"\"", new[] {"\"", "\"", "\""}),
					                  new CsvHelperTest.TestUnit("\"\"\"\"\"\"\t\"\"\"\"\"\"\t\"\"\"\"\"\"", new[] {"\"\"", "\"\"", "\"\""})
				                  };

			// testList runs with null settings, so its comma separator and doubled quotes are what
			// CsvHelper must fall back to when no settings are given.
			TestParse(testList, null);
			TestBuild(testList, null);

			// These settings differ from the processBSList ones only in the fourth argument: a
			// quote here, a backslash there. This matches how each table escapes embedded quotes.
			TestParse(processList, new CsvSettings('\t', true, '"', '"', true));
			TestBuild(processList, new CsvSettings('\t', true, '"', '"', true));

			TestParse(processBSList, new CsvSettings('\t', true, '"', '\\', true));

			TestBuild(processBSList, new CsvSettings('\t', true, '"', '\\', true));


			Console.WriteLine("finished");
			// ReadKey blocks until a key is pressed, so the run needs an interactive console.
			Console.ReadKey();
		}

		#region [ Testers ]

		/// <summary>
		/// Parses each unit's Line with one shared helper and compares the fields with Split using
		/// the array Equals overload.
		/// </summary>
		private static void TestParse(IEnumerable<CsvHelperTest.TestUnit> units, CsvSettings csv)
		{
			CsvHelper helper = new CsvHelper(csv);
			int i = 0;

			foreach (var tu in units)
			{
				var result = helper.Parse(tu.Line);

				if (!Equals(result, tu.Split))
				{
					// i is the zero-based position in the list, padded to two digits, e.g. 7
					// prints as "07".
					Console.WriteLine("{0} FAIL for: <{1}>", i.ToString("00"), tu.Line);
					// The counts are printed only when they differ. After that, every parsed field
					// is printed on its own line so the mismatch can be seen.
					if (result.Length != tu.Split.Length)
					{
						Console.WriteLine("Length: Result:{0} Expected:{1}", result.Length, tu.Split.Length);
					}

					foreach (var res in result)
					{
						Console.WriteLine(res);
					}
				}
				else
				{
					Console.WriteLine("{0} OK   for : <{1}>", i.ToString("00"), tu.Line);
				}

				i++;
			}
		}

		/// <summary>
		/// Builds a line from each unit's Split and compares it with Line using the string Equals
		/// overload.
		/// </summary>
		private static void TestBuild(IEnumerable<CsvHelperTest.TestUnit> units, CsvSettings csv)
		{
			CsvHelper helper = new CsvHelper(csv);
			int i = 0;

			foreach (var tu in units)
			{
				var result = helper.Build(tu.Split);

				// For the first unit, Line is null and Split is empty. That unit passes if Build
				// returns either null or an empty string.
				if (!Equals(result, tu.Line))
				{
					Console.WriteLine("{0} FAIL expected: <{1}>", i.ToString("00"), tu.Line);
					Console.WriteLine("        result  : <{0}>", result);
				}
				else
				{
					Console.WriteLine("{0} OK   for : <{1}>", i.ToString("00"), tu.Line);
				}

				i++;
			}
		}

		/// <summary>
		/// These static overloads are chosen over object.Equals(object, object) because their
		/// parameter types match exactly. A null result matches only a null expectation. Otherwise
		/// both arrays need the same length and every pair of elements must compare as zero, e.g.
		/// {"abc", ""} against {"abc", ""} is true but against {"abc"} is false.
		/// </summary>
		private static bool Equals(string[] result, string[] ethalon)
		{
			if (result == null)
			{
				return ethalon == null;
			}

			if (ethalon == null)
			{
				return false;
			}

			if (result.Length != ethalon.Length)
			{
				return false;
			}

			for (int i = 0; i < result.Length; i++)
			{
				var x = result[i];
				var y = ethalon[i];
				if (string.Compare(x, y) != 0)
				{
					return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Null and empty count as equal in both directions. Build returning "" against an expected
		/// null passes at the length check, and null against "" passes through IsNullOrEmpty.
		/// </summary>
		private static bool Equals(string result, string ethalon)
		{
			if (result == null)
			{
				return string.IsNullOrEmpty(ethalon);
			}

			if (ethalon == null)
			{
				return result.Length == 0;
			}

			return string.Compare(result, ethalon) == 0;
		}

		#endregion

		#region [ TestUnit ]

		/// <summary>
		/// Simple class for test CSV helper.
		/// </summary>
		private class TestUnit
		{
			/// <summary>
			/// Pairs a CSV line with its expected fields. Both are set once here and are read-only
			/// from outside.
			/// </summary>
			public TestUnit(String line, string[] split)
			{
				Line = line;
				Split = split;
			}

			public string Line { get; private set; }

			public string[] Split { get; private set; }
		}

		#endregion
	}
}
