/*
 * Runs CsvHelper against three tables of rows, each holding a text line and the fields it should
 * split into, and prints one OK or FAIL line per row, first for parsing and then for building.
 * Main pairs each table with its settings. The first table goes with null settings and uses
 * comma-separated lines with doubled quotes. The other two tables use tab-separated lines and
 * differ only in the fourth CsvSettings character, a quote or a backslash, matching how their
 * lines escape an embedded quote. TestParse and TestBuild each create their own CsvHelper and
 * compare results through the two Equals overloads.
 */
using System;

namespace AlnoLix.Controls
{
    /// <summary>
    /// Console check for CsvHelper: each table row holds a line and its expected fields, and every
    /// row not marked parse-only is run both ways, parsing the line and building it back from the fields.
    /// </summary>
    static class Program
    {
        /// <summary>
        /// One check case: the text line and the fields it must parse to. Unless the case is
        /// parse-only, Build must also turn the fields back into exactly this line.
        /// </summary>
        private class TestUnit
        {
            private readonly string line;
            private readonly string[] split;
            /// <summary>
            /// Stays false when the two-argument constructor is used; only the three-argument
            /// constructor can set it.
            /// </summary>
            private readonly bool parseOnly;

            public TestUnit(string line, string[] split)
            {
                this.line = line;
                this.split = split;
            }

            /// <summary>
            /// Chains to the two-argument constructor so line and split are stored in one place,
            /// then adds the parse-only flag.
            /// </summary>
            public TestUnit(string line, string[] split, bool parseOnly)
                : this(line, split)
            {
                this.parseOnly = parseOnly;
            }

            public string Line
            {
                get { return line; }
            }

            public string[] Split
            {
                get { return split; }
            }

            public bool ParseOnly
            {
                get { return parseOnly; }
            }
        }

        static void Main(string[] args)
        {
            // Commas separate fields, and a quote inside a quoted field is doubled, so row 07's
            // quoted a""c parses to a"c. Rows 24 to 30 are parse-only because their fields also
            // appear in rows 10 and 22, whose lines "," and ",," are what Build must produce. A
            // line with quoted empty fields can therefore be checked in the parse direction only.
            var unitsRowSeparator = new[]
                {
                    new TestUnit(null, new string[0]), // 00
                    new TestUnit("", new string[0]), // 01
                    new TestUnit("\"a,c\"", new[] {"a,c"}), // 02
                    new TestUnit("\"abc\"", new[] {"abc"}), // 03

                    new TestUnit("\"abc,abc\"", new[] {"abc,abc"}), // 04
                    new TestUnit("\" bc\"", new[] {" bc"}), // 05
                    new TestUnit("\"ab \"", new[] {"ab "}), // 06

                    new TestUnit("\"a\"\"c\"", new[] {"a\"c"}), // 07
                    new TestUnit("\"\"\"\"", new[] {"\""}), // 08
                    new TestUnit("\"\"\"\"\"\"", new[] {"\"\""}), // 09

                    new TestUnit(",", new[] {"", ""}), // 10
                    new TestUnit("\",\"", new[] {","}), // 11
                    new TestUnit("\"abc\",", new[] {"abc", ""}), // 12
                    new TestUnit(",\"abc\"", new[] {"", "abc"}), // 13

                    new TestUnit("\"abc\",\"abc\"", new[] {"abc", "abc"}), // 14
                    new TestUnit("\"ab \",\"abc\"", new[] {"ab ", "abc"}), // 15
                    new TestUnit("\"\"\"bc\",\"ab\"\"\"", new[] {"\"bc", "ab\""}), // 16

                    new TestUnit("\" b \",\" b \"", new[] {" b ", " b "}), // 17
                    new TestUnit("\" b \",\"\"\" c\"", new[] {" b ", "\" c"}), // 18

                    new TestUnit("\"abc\",\"abc\"", new[] {"abc", "abc"}), // 19
                    new TestUnit("\" \"\" \",\"\"\" \"\"\"", new[] {" \" ", "\" \""}), // 20
                    new TestUnit("\",\"\",\",\"\"\",\"\"\"", new[] {",\",", "\",\""}), // 21

                    new TestUnit(",,", new[] {"", "", ""}), // 22
                    new TestUnit("\"\"\",\"\",\"\"\"", new[] {"\",\",\""}), // 23

                    new TestUnit("\"\",", new[] {"", ""}, true), // 24
                    new TestUnit(",\"\"", new[] {"", ""}, true), // 25
                    new TestUnit(",,\"\"", new[] {"", "", ""}, true), // 26
                    new TestUnit("\"\",,", new[] {"", "", ""}, true), // 27
                    new TestUnit(",\"\",", new[] {"", "", ""}, true), // 28
                    new TestUnit(",,\"\"", new[] {"", "", ""}, true), // 29
                    new TestUnit("\"\",,\"\"", new[] {"", "", ""}, true), // 30

                    new TestUnit("\"\"\"\",\"\"\"\",\"\"\"\"", new[] {"\"", "\"", "\""}), // 31
                    new TestUnit("\"\"\"\"\"\",\"\"\"\"\"\",\"\"\"\"\"\"", new[] {@"""""", @"""""", @""""""}), // 32
                };

            // Fields split on tab, and an embedded quote is written as backslash plus quote, so
            // row 08's quoted a\"c parses to a"c. No row here is parse-only, so every line must
            // also come back unchanged from Build.
            var unitsTab = new[]
                {
                    new TestUnit(null, new string[0]), // 00
                    new TestUnit("", new string[0]), // 01

                    new TestUnit("\"a\tc\"", new[] {"a\tc"}), // 02
                    new TestUnit("\"abc\"", new[] {"abc"}), // 03
                    new TestUnit("\"abc\"", new[] {"abc"}), // 04
                    new TestUnit("\"abc\tabc\"", new[] {"abc\tabc"}), // 05
                    new TestUnit("\" bc\"", new[] {" bc"}), // 06
                    new TestUnit("\"ab \"", new[] {"ab "}), // 07
                    new TestUnit("\"a\\\"c\"", new[] {"a\"c"}), // 08

                    new TestUnit("\t", new[] {"", ""}), // 09
                    new TestUnit("\"\t\"", new[] {"\t"}), // 10
                    new TestUnit("\"abc\"\t", new[] {"abc", ""}), // 11
                    new TestUnit("\"abc\"\t\"abc\"", new[] {"abc", "abc"}), // 12
                    new TestUnit("\"ab \"\t\"abc\"", new[] {"ab ", "abc"}), // 13
                    new TestUnit("\"ab \"\t\"abc\\\"\"", new[] {"ab ", "abc\""}), // 14

                    new TestUnit("\" b \"\t\" b \"", new[] {" b ", " b "}), // 15
                    new TestUnit("\" b \"\t\"\\\" c\"", new[] {" b ", "\" c"}), // 16

                    new TestUnit("\"abc\"\t\"abc\"", new[] {"abc", "abc"}), // 17
                    new TestUnit("\" \\\" \"\t\"\\\" \\\"\"", new[] {" \" ", "\" \""}), // 18
                    new TestUnit("\"\t\\\"\t\"\t\"\\\"\t\\\"\"", new[] {"\t\"\t", "\"\t\""}), // 19
                };

            // Holds the same cases as the default table, but split on tab with doubled quotes. In
            // rows 21 and 22 the tabs inside quotes stay part of a field instead of splitting it,
            // so row 22 yields a single field.
            var unitsComma = new[]
                {
                    new TestUnit(null, new string[0]), // 00
                    new TestUnit("", new string[0]), // 01

                    new TestUnit("\"a\tc\"", new[] {"a\tc"}), // 02
                    new TestUnit("\"abc\"", new[] {"abc"}), // 03
                    new TestUnit("\"abc\tabc\"", new[] {"abc\tabc"}), // 04
                    new TestUnit("\" bc\"", new[] {" bc"}), // 05
                    new TestUnit("\"ab \"", new[] {"ab "}), // 06
                    new TestUnit("\"a\"\"c\"", new[] {"a\"c"}), // 07
                    new TestUnit("\"\"\"\"", new[] {"\""}), // 08
                    new TestUnit("\"\"\"\"\"\"", new[] {"\"\""}), // 09

                    new TestUnit("\t", new[] {"", ""}), // 10
                    new TestUnit("\"\t\"", new[] {"\t"}), // 11
                    new TestUnit("\"abc\"\t", new[] {"abc", ""}), // 12
                    new TestUnit("\t\"abc\"", new[] {"", "abc"}), // 13
                    new TestUnit("\"abc\"\t\"abc\"", new[] {"abc", "abc"}), // 14
                    new TestUnit("\"ab \"\t\"abc\"", new[] {"ab ", "abc"}), // 15

                    new TestUnit("\"\"\"bc\"\t\"ab\"\"\"", new[] {"\"bc", "ab\""}), // 16

                    new TestUnit("\" b \"\t\" b \"", new[] {" b ", " b "}), // 17
                    new TestUnit("\" b \"\t\"\"\" c\"", new[] {" b ", "\" c"}), // 18

                    new TestUnit("\"abc\"\t\"abc\"", new[] {"abc", "abc"}), // 19
                    new TestUnit("\" \"\" \"\t\"\"\" \"\"\"", new[] {" \" ", "\" \""}), // 20
                    new TestUnit("\"\t\"\"\t\"\t\"\"\"\t\"\"\"", new[] {"\t\"\t", "\"\t\""}), // 21
                    new TestUnit("\"\"\"\t\"\"\t\"\"\"", new[] {"\"\t\"\t\""}), // 22

                    new TestUnit("\"\"\"\"\t\"\"\"\"\t\"\"\"\"", new[] {"\"", "\"", "\""}), // 23
                    new TestUnit("\"\"\"\"\"\"\t\"\"\"\"\"\"\t\"\"\"\"\"\"", new[] {"\"\"", "\"\"", "\"\""}), // 24
                };

            // Each table's parse pass runs before its build pass; neither pass uses the other's
            // results, and each prints its own list numbered from 00.
            TestParse(unitsRowSeparator, null);
            TestBuild(unitsRowSeparator, null);

            TestParse(unitsComma, new CsvSettings('\t', true, '\"', '\"', true));
            TestBuild(unitsComma, new CsvSettings('\t', true, '\"', '\"', true));

            TestParse(unitsTab, new CsvSettings('\t', true, '\"', '\\', true));
            TestBuild(unitsTab, new CsvSettings('\t', true, '\"', '\\', true));


            Console.WriteLine("finished");
            // Blocks until a key is pressed so the printed results stay on screen before the
            // process ends.
            Console.ReadKey();
        }

        /// <summary>
        /// A row passes when the parsed array equals the expected fields element by element. On
        /// failure the row's line is printed, then the length mismatch if there is one, then each
        /// produced field on its own line.
        /// </summary>
        private static void TestParse(TestUnit[] units, CsvSettings csv)
        {
            var parser = new CsvHelper(csv);

            var test = 0;
            foreach (var unit in units)
            {
                var parts = parser.Parse(unit.Line);

                if (!Equals(parts, unit.Split))
                {
                    Console.WriteLine("{0} FAIL for: <{1}>", test.ToString("00"), unit.Line);

                    if (parts.Length != unit.Split.Length)
                    {
                        Console.WriteLine("Length: Result:{0} Expected:{1}",
                            parts.Length, unit.Split.Length);
                    }

                    foreach (var part in parts)
                    {
                        Console.WriteLine(part);
                    }
                }
                else
                {
                    Console.WriteLine("{0} OK   for : <{1}>", test.ToString("00"), unit.Line);
                }
                // Counts every row, so each printed number equals the row's index in the table.
                ++test;
            }
        }

        /// <summary>
        /// Builds a line from each row's fields and compares it with the row's line through the
        /// string overload of Equals. For row 00, whose line is null, a result of either null or
        /// empty passes.
        /// </summary>
        private static void TestBuild(TestUnit[] units, CsvSettings csv)
        {
            var parser = new CsvHelper(csv);

            var test = 0;
            foreach (var unit in units)
            {
                // Skipped rows still advance the counter, so in the default table the rows after
                // 24 to 30 keep their table numbers and row 31 still prints as 31.
                if (unit.ParseOnly)
                {
                    ++test;
                    continue;
                }

                var res = parser.Build(unit.Split);

                if (!Equals(res, unit.Line))
                {
                    Console.WriteLine("{0} FAIL expected: <{1}>", test.ToString("00"), unit.Line);
                    Console.WriteLine("        result  : <{0}>", res);
                }
                else
                {
                    Console.WriteLine("{0} OK   for : <{1}>", test.ToString("00"), unit.Line);
                }
                ++test;
            }
        }

        /// <summary>
        /// A null result matches only a null expectation. Otherwise the lengths must agree and each
        /// pair of fields must compare as zero under string.Compare, which is case-sensitive and
        /// uses the current culture.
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
                var s1 = result[i];
                var s2 = ethalon[i];
                if (string.Compare(s1, s2) != 0)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Unlike the array overload, this one treats null and empty as equal in either direction,
        /// so a Build result of null matches an empty line and an empty result matches a null line.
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
    }
}
