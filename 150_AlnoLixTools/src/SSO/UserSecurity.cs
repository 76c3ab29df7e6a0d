/*
 * Stores a set of optional password and login rules and turns them into a line-based text form and
 * back. Every setting is nullable, and null means the rule is not set. Serialize writes a header
 * line, a version line, six number lines and six yes/no lines in a fixed order. Deserialize reads
 * the lines back in that same order, so the two methods must be changed together. Numbers are
 * written in decimal, yes/no values as "1" or "0", and unset values as a single space.
 */
using System;

namespace AlnoLix.Tools.SSO {
    public sealed class UserSecurity {

        /// <summary>
        /// Written as the second line. Deserialize reads all twelve settings when the stored
        /// version is 1 or higher.
        /// </summary>
        const int VERSION = 1;
        /// <summary>
        /// Must be the first line exactly, or Deserialize throws.
        /// </summary>
        const string HEADER = "+COS-USERSECURITY+";
        /// <summary>
        /// Marks an unset setting. A single space keeps the line non-empty, so it is never confused
        /// with a missing line.
        /// </summary>
        const string NULLSTRING = " ";
        const string TRUESTRING = "1";
        const string FALSESTRING = "0";

        /// <summary>
        /// The twelve fields start as null, meaning unset, and a null value is written as
        /// NULLSTRING.
        /// </summary>
        private int? m_MinimumPasswordLength = null;
        private int? m_MaximumPasswordLength = null;
        private int? m_MaximumBadLoginAttemps = null;
        private int? m_MaximumPasswordLifeTime = null;
        private int? m_MaximumPasswordHistorySize = null;
        private int? m_MaximumNumberOfRepeatedCharacters = null;
        private bool? m_UseCaseSensitivePassword = null;
        private bool? m_RequestLowerCharInPassword = null;
        private bool? m_RequestUpperCharInPassword = null;
        private bool? m_RequestNumberInPassword = null;
        private bool? m_RequestSpeacialCharInPassword = null;
        private bool? m_AllowNameAsPassword = null;

        /// <summary>
        /// Constructor
        /// </summary>
        public UserSecurity() {
        }

        public int? MinimumPasswordLength {
            get { return m_MinimumPasswordLength; }
            set { m_MinimumPasswordLength = value; }
        }

        public int? MaximumPasswordLength {
            get { return m_MaximumPasswordLength; }
            set { m_MaximumPasswordLength = value; }
        }

        public int? MaximumBadLoginAttemps {
            get { return m_MaximumBadLoginAttemps; }
            set { m_MaximumBadLoginAttemps = value; }
        }

        public int? MaximumPasswordLifeTime {
            get { return m_MaximumPasswordLifeTime; }
            set { m_MaximumPasswordLifeTime = value; }
        }

        public int? MaximumPasswordHistorySize {
            get { return m_MaximumPasswordHistorySize; }
            set { m_MaximumPasswordHistorySize = value; }
        }

        public bool? UseCaseSensitivePassword {
            get { return m_UseCaseSensitivePassword; }
            set { m_UseCaseSensitivePassword = value; }
        }

        public int? MaximumNumberOfRepeatedCharacters {
            get { return m_MaximumNumberOfRepeatedCharacters; }
            set { m_MaximumNumberOfRepeatedCharacters = value; }
        }

        public bool? RequestLowerCharInPassword {
            get { return m_RequestLowerCharInPassword; }
            set { m_RequestLowerCharInPassword = value; }
        }

        public bool? RequestUpperCharInPassword {
            get { return m_RequestUpperCharInPassword; }
            set { m_RequestUpperCharInPassword = value; }
        }

        public bool? RequestNumberInPassword {
            get { return m_RequestNumberInPassword; }
            set { m_RequestNumberInPassword = value; }
        }

        public bool? RequestSpecialCharInPassword {
            get { return m_RequestSpeacialCharInPassword; }
            set { m_RequestSpeacialCharInPassword = value; }
        }

        public bool? AllowNameAsPassword {
            get { return m_AllowNameAsPassword; }
            set { m_AllowNameAsPassword = value; }
        }

        /// <summary>
        /// For example, 8 becomes "8" and null becomes " ".
        /// </summary>
        private string NumberToString(int? number) {
            if (number == null) {
                return NULLSTRING;
            } else {
                return number.Value.ToString();
            }
        }

        /// <summary>
        /// Anything other than NULLSTRING goes to Convert.ToInt32, so text that is not a number
        /// throws FormatException. A null line, as read past the end of the input, gives 0 rather
        /// than null.
        /// </summary>
        private int? StringToNumber(string text) {
            int? Retval = null;

            if (text != NULLSTRING) {
                Retval = Convert.ToInt32(text);
            }

            return Retval;
        }

        private string BooleanToString(bool? boolean) {
            if (boolean == null) {
                return NULLSTRING;
            } else if (boolean.Value) {
                return TRUESTRING;
            } else {
                return FALSESTRING;
            }
        }

        /// <summary>
        /// Only "1" gives true; every other text except NULLSTRING, null included, gives false.
        /// </summary>
        private bool? StringToBoolean(string text) {
            bool? Retval = null;

            if (text != NULLSTRING) {
                Retval = (text == TRUESTRING);
            }

            return Retval;
        }

        /// <summary>
        /// Produces fourteen lines, each ended by the writer's default newline, and returns them as
        /// one string.
        /// </summary>
        public string Serialize() {
            string Retval = string.Empty;

            using (System.IO.MemoryStream Stream = new System.IO.MemoryStream()) {
                // StreamWriter with no encoding given writes UTF-8 without a byte-order mark, so
                // decoding below yields no leading marker character.
                using (System.IO.StreamWriter writer = new System.IO.StreamWriter(Stream)) {
                    writer.WriteLine(HEADER);
                    writer.WriteLine(VERSION.ToString());
                    writer.WriteLine(NumberToString(m_MinimumPasswordLength));
                    writer.WriteLine(NumberToString(m_MaximumPasswordLength));
                    writer.WriteLine(NumberToString(m_MaximumBadLoginAttemps));
                    writer.WriteLine(NumberToString(m_MaximumPasswordLifeTime));
                    writer.WriteLine(NumberToString(m_MaximumPasswordHistorySize));
                    writer.WriteLine(NumberToString(m_MaximumNumberOfRepeatedCharacters));
                    writer.WriteLine(BooleanToString(m_UseCaseSensitivePassword));
                    writer.WriteLine(BooleanToString(m_RequestLowerCharInPassword));
                    writer.WriteLine(BooleanToString(m_RequestUpperCharInPassword));
                    writer.WriteLine(BooleanToString(m_RequestNumberInPassword));
                    writer.WriteLine(BooleanToString(m_RequestSpeacialCharInPassword));
                    writer.WriteLine(BooleanToString(m_AllowNameAsPassword));
                    // Closing flushes the buffered text into the MemoryStream. ToArray still works
                    // on a closed MemoryStream, so the bytes can be read afterwards.
                    writer.Close();
                }

                Retval = System.Text.Encoding.UTF8.GetString(Stream.ToArray());
                Stream.Close();
            }

            return Retval;
        }

        /// <summary>
        /// Null or empty input is ignored and leaves every setting as it was. Otherwise the fields
        /// are overwritten in the same order Serialize wrote them.
        /// </summary>
        public void Deserialize(string input) {
            if (input != null && input.Length > 0) {
                using (System.IO.MemoryStream Stream = new System.IO.MemoryStream(System.Text.Encoding.UTF8.GetBytes(input))) {
                    using (System.IO.StreamReader reader = new System.IO.StreamReader(Stream)) {
                        string myHeader = reader.ReadLine();
                        string myVersion;

                        // A first line that differs from HEADER in any way, including extra
                        // spaces, makes the whole input rejected.
                        if (myHeader != HEADER) {
                            // Not well format
                            throw new DWCoreNotSupportedArgumentException("input", input);
                        }

                        myVersion = reader.ReadLine();

                        // The version line must parse as an integer. A version below 1 passes
                        // without error and leaves all twelve settings unchanged.
                        int iVersion = Convert.ToInt32(myVersion);
                        if (iVersion >= 1) {
                            // Each ReadLine moves one line forward, so the order of these twelve
                            // assignments has to match the order of the writes in Serialize.
                            m_MinimumPasswordLength = StringToNumber(reader.ReadLine());
                            m_MaximumPasswordLength = StringToNumber(reader.ReadLine());
                            m_MaximumBadLoginAttemps = StringToNumber(reader.ReadLine());
                            m_MaximumPasswordLifeTime = StringToNumber(reader.ReadLine());
                            m_MaximumPasswordHistorySize = StringToNumber(reader.ReadLine());
                            m_MaximumNumberOfRepeatedCharacters = StringToNumber(reader.ReadLine());
                            m_UseCaseSensitivePassword = StringToBoolean(reader.ReadLine());
                            m_RequestLowerCharInPassword = StringToBoolean(reader.ReadLine());
                            m_RequestUpperCharInPassword = StringToBoolean(reader.ReadLine());
                            m_RequestNumberInPassword = StringToBoolean(reader.ReadLine());
                            m_RequestSpeacialCharInPassword = StringToBoolean(reader.ReadLine());
                            m_AllowNameAsPassword = StringToBoolean(reader.ReadLine());
                        }

                        reader.Close();
                    }
                    Stream.Close();
                }
            }

        }
    }
}
