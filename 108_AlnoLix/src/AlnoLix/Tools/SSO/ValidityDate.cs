using System;
using System.Text;
using System.IO;

namespace AlnoLix.Tools.SSO {
    /// <summary>
    /// this class holds the periode going valid
    /// </summary>
    public sealed class ValidityDate {
        /// <summary>
        /// version of current header schema
        /// </summary>
        private const int VERSION = 1;
        /// <summary>
        /// header
        /// </summary>
        private const string HEADER = "+COS-EXPIRATION+";

        /// <summary>
        /// hold the start date
        /// </summary>
        private DateTime m_StartDate = DateTime.MinValue;
        /// <summary>
        /// hold the end date
        /// </summary>
        private DateTime m_EndDate = DateTime.MaxValue;

        public ValidityDate() {

        }

        /// <summary>
        /// start validity date, default is DateTime.MinValue
        /// </summary>
        public DateTime StartDate {
            set {
                m_StartDate = value;
            }
            get {
                return m_StartDate;
            }
        }

        /// <summary>
        /// returns if the StartDate is set
        /// </summary>
        public bool IsStartSet {
            get {
                // MinValue is the sentinel for "no start"; explicitly setting MinValue also reads
                // as unset.
                return m_StartDate != DateTime.MinValue;
            }
        }

        /// <summary>
        /// sets the default value in StartDate
        /// </summary>
        public void SetStartDateToDefault() {
            m_StartDate = DateTime.MinValue;
        }

        /// <summary>
        /// end validity date, default is DateTime.MaxValue
        /// </summary>
        public DateTime EndDate {
            set {
                m_EndDate = value;
            }
            get {
                return m_EndDate;
            }
        }

        /// <summary>
        /// returns if the EndDate is set
        /// </summary>
        public bool IsEndSet {
            get {
                // MaxValue is the sentinel for "no end", same rule as the start.
                return m_EndDate != DateTime.MaxValue;
            }
        }

        /// <summary>
        /// sets the default value in EndDate
        /// </summary>
        public void SetEndDateToDefault() {
            m_EndDate = DateTime.MaxValue;
        }

        /// <summary>
        /// dertmine of the given date is in the range of Start and End date
        /// </summary>
        /// <param name="currentdate">datetime object for match the start and date date</param>
        /// <returns>true if in range, otherwise false</returns>
        public bool IsValidDate(DateTime currentdate) {
            bool ret = true;

            // if we dont have to start date then return true
            // next test is the end date
            if (IsStartSet) {
                // Both bounds are inclusive.
                ret = ret && (StartDate <= currentdate);
            }

            // if we dont have a End date than dont test it
            // default ist dateTime.MaxValue which allow every day
            if (IsEndSet) {
                ret = ret && (currentdate <= EndDate);
            }

            // With neither bound set every date is valid.
            return ret;
        }

        /// <summary>
        /// Serizalize the content of the ValidityDate object to a string
        /// </summary>
        /// <returns>string content of the ValidityDate object</returns>
        public string Serialize() {
            // Output is five lines: header, version, field count, start ticks, end ticks.
            string returnValue = string.Empty;

            using (MemoryStream myMemoryStream = new MemoryStream()) {
                using (StreamWriter myStreamWriter = new StreamWriter(myMemoryStream)) {
                    // write the header
                    myStreamWriter.WriteLine(HEADER);

                    // write the current version
                    myStreamWriter.WriteLine(VERSION.ToString());

                    // write the min count of this filed version
                    // increast if you wanna write more there with the 
                    // reader. you have to change the count in the
                    // deserialize method too
                    myStreamWriter.WriteLine("1");

                    // write the start date
                    myStreamWriter.WriteLine(m_StartDate.Ticks.ToString());

                    // write the end date
                    myStreamWriter.WriteLine(m_EndDate.Ticks.ToString());

                    // Closing the writer flushes it and closes the memory stream; ToArray still
                    // works on a closed MemoryStream.
                    myStreamWriter.Close();
                }

                // The default StreamWriter encoding is UTF-8 without a byte order mark, so
                // decoding as UTF-8 gives clean text.
                returnValue = Encoding.UTF8.GetString(myMemoryStream.ToArray());
                myMemoryStream.Close();
            }

            return returnValue;
        }

        /// <summary>
        /// set the content of the seriliazed string
        /// </summary>
        /// <param name="input">content of the seriliazed string</param>
        public void Deserialize(string input) {
            // default startup
            SetStartDateToDefault();
            // Null or empty input leaves both dates at their defaults, meaning always valid.
            SetEndDateToDefault();

            //checks obcv
            if ((input != null) && (input.Length > 0)) {
                using (MemoryStream myMemoryStream = new MemoryStream(Encoding.UTF8.GetBytes(input))) {
                    using (StreamReader myStreamReader = new StreamReader(myMemoryStream)) {
                        string read = myStreamReader.ReadLine();

                        // test header and version schema
                        if (read != HEADER) {
                            // Wrong header throws; a non-numeric version or ticks line throws a
                            // FormatException from Convert.
                            throw new DWCoreNotSupportedArgumentException("input", input);
                        }

                        read = myStreamReader.ReadLine();
                        int currentIndex = Convert.ToInt32(read);

                        // Newer versions are read too, as long as they keep the first-version
                        // field count.
                        if (currentIndex >= VERSION) {
                            read = myStreamReader.ReadLine();
                            int minCountToBeCompatible = Convert.ToInt32(read);

                            // Any other count keeps the defaults without error.
                            if (minCountToBeCompatible == 1) {
                                read = myStreamReader.ReadLine();
                                Int64 tickConverted = Convert.ToInt64(read);
                                StartDate = new DateTime(tickConverted);

                                read = myStreamReader.ReadLine();
                                tickConverted = Convert.ToInt64(read);
                                EndDate = new DateTime(tickConverted);
                            }
                        }

                        myStreamReader.Close();
                    }

                    myMemoryStream.Close();
                }
            }
        }
    }
}
