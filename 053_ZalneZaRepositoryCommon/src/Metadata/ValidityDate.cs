using System;
using System.Text;
using ZalneZa.Repository.Common.Exceptions;


namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Represents container with date interval.
    /// </summary>
    public sealed class ValidityDate
    {
        /// <summary>Version of the date interval serialization format.</summary>
        private const int Version = 1;

        /// <summary>Header of the serialization stream.</summary>
        private const string Header = "+COS-EXPIRATION+";


        /// <summary>Constructor.</summary>
        public ValidityDate()
        {
            // MinValue and MaxValue mean the bound is not set, so a new instance accepts every
            // date.
            StartDate = DateTime.MinValue;
            EndDate = DateTime.MaxValue;
        }


        /// <summary>
        /// Gets or sets the interval starting date.
        /// </summary>
        public DateTime StartDate { get; set; }
        /// <summary>
        /// Gets whether interval starting date is set.
        /// </summary>
        public bool IsStartDateSet { get { return (StartDate != DateTime.MinValue); } }

        /// <summary>
        /// Gets or sets the interval ending date.
        /// </summary>
        public DateTime EndDate { get; set; }
        /// <summary>
        /// Gets whether interval ending date is set.
        /// </summary>
        public bool IsEndDateSet { get { return (EndDate != DateTime.MaxValue); } }


        /// <summary>
        /// Makes the starting date of the validity interval to use default representation.
        /// </summary>
        public void SetStartDateToDefault()
        {
            StartDate = DateTime.MinValue;
        }

        /// <summary>
        /// Makes the ending date of the validity interval to use default representation.
        /// </summary>
        public void SetEndDateToDefault()
        {
            EndDate = DateTime.MaxValue;
        }

        /// <summary>
        /// Returns whether given date is valid (i.e. is in date interval).
        /// </summary>
        /// <param name="currentdate">Date to be tested.</param>
        /// <returns>True if date is valid, false on invalid date (i.e. out of range).</returns>
        public bool IsValidDate(DateTime currentdate)
        {
            // A bound is checked only when it is set; both bounds are inclusive.
            bool valid = true;
            if (IsStartDateSet)
            {
                valid &= (StartDate <= currentdate);
            }
            if (IsEndDateSet)
            {
                valid &= (currentdate <= EndDate);
            }
            return valid;
        }

        /// <summary>
        /// Serializes date interval for storage.
        /// </summary>
        /// <returns>Serialized stream data.</returns>
        public string Serialize()
        {
            // Layout is header, version, the number of date pairs fixed at 1, then the start and
            // end ticks; unset bounds are written as the MinValue or MaxValue ticks.
            var builder = new StringBuilder();

            builder.AppendLine(Header);
            builder.AppendLine(Version.ToString());
            builder.AppendLine("1");
            builder.AppendLine(StartDate.Ticks.ToString());
            builder.AppendLine(EndDate.Ticks.ToString());

            return builder.ToString();
        }

        /// <summary>
        /// Deserializes date interval from storage.
        /// </summary>
        /// <param name="stream">Serialization stream.</param>
        /// <returns>Object containing date interval.</returns>
        /// <exception cref="RepositoryException">Serialization stream is badly formed.</exception>
        public static ValidityDate Deserialize(string stream)
        {
            var result = new ValidityDate();
            if (string.IsNullOrWhiteSpace(stream))
            {
                return result;
            }

            // Line endings are normalized the same way as in the user security settings stream.
            var splitted = stream.Replace("\r", string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
            if ((splitted.Length < 2) || (splitted[0] != Header))
            {
                throw new RepositoryException(result.GetType(), "The validity date stream is invalid.");
            }

            try
            {
                int version = Convert.ToInt32(splitted[1]);
                if (version >= 1)
                {
                    // A stream missing the pair count is treated as zero pairs and rejected below.
                    int dates = ((splitted.Length >= 3) ? Convert.ToInt32(splitted[2]) : 0);
                    // Exactly one pair is supported, so exactly five lines are required.
                    if ((dates == 1) && (splitted.Length == 5))
                    {
                        // Ticks are restored without a DateTimeKind, so the kind of the original
                        // dates is not kept.
                        result.StartDate = new DateTime(Convert.ToInt64(splitted[3]));
                        result.EndDate = new DateTime(Convert.ToInt64(splitted[4]));
                    }
                    else
                    {
                        throw new RepositoryException(result.GetType(), "Number of date pairs {0} is not expected.", dates);
                    }
                }
                else
                {
                    throw new RepositoryException(result.GetType(), "The version {0} is not supported.", version);
                }
            }
            catch (Exception exc)
            {
                // Any inner failure, including the ones thrown above, is wrapped with the original
                // as the inner exception.
                throw new RepositoryException(result.GetType(), exc, "Validity date stream format is not supported.");
            }

            return result;
        }
    }
}
