using System;
using System.Text;
using ZalneZa.Repository.Common.Exceptions;

namespace ZalneZa.Repository.Common.Metadata
{
    /// <summary>
    /// Represents container with user security settings.
    /// </summary>
    public sealed class UserSecuritySettings
    {
        /// <summary>Version of the user security serialization format.</summary>
        private const int Version = 1;

        /// <summary>Header of the serialization stream.</summary>
        private const string Header = "+COS-USERSECURITY+";
        /// <summary>Value to be used for all text properties with no value.</summary>
        private const string NullString = " ";
        /// <summary>Value to be used for all boolean properties with true value.</summary>
        private const string TrueValue = "1";
        /// <summary>Value to be used for all boolean properties with false value.</summary>
        private const string FalseValue = "0";

        /// <summary>
        /// Gets or sets the minimum user password length.
        /// </summary>
        public int? MinimumPasswordLength { get; set; }
        /// <summary>
        /// Gets or sets the maximum user password length.
        /// </summary>
        public int? MaximumPasswordLength { get; set; }
        /// <summary>
        /// Gets or sets the maximum user bad login attempts count.
        /// </summary>
        public int? MaximumBadLoginAttemps { get; set; }
        /// <summary>
        /// Gets or sets the maximum user password life time.
        /// </summary>
        public int? MaximumPasswordLifeTime { get; set; }
        /// <summary>
        /// Gets or sets the maximum user password history size.
        /// </summary>
        public int? MaximumPasswordHistorySize { get; set; }
        /// <summary>
        /// Gets or sets value that determines whether only case sensitive passwords can be used.
        /// </summary>
        public bool? UseCaseSensitivePassword { get; set; }

        /// <summary>
        /// Gets or sets maximum number of consecutive, repeated characters allowed in a password.
        /// </summary>
        /// <remarks>Zero indicates no limitations.</remarks>
        public int? MaximumNumberOfRepeatedCharacters { get; set; }

        #region Special/General character options after repeat character option was added

        /// <summary>
        /// Gets or sets value indicating that at least one lowercase character must be present in the candidate password.
        /// </summary>
        public bool? RequestLowerCharInPassword { get; set; }

        /// <summary>
        /// Gets or sets value indicating that at least one uppercase character must be present in the candidate password.
        /// </summary>
        public bool? RequestUpperCharInPassword { get; set; }

        /// <summary>
        /// Gets or sets value indicating that at least one of the following numbers must be present in the candidate password: 
        /// 0, 1, 2, 3, 4, 5, 6, 7, 8, 9
        /// </summary>
        public bool? RequestNumberInPassword { get; set; }

        /// <summary>
        /// Gets or sets value indicating that at least one of the following characters must be present in the candidate password: 
        /// *,$,#,|,~,!,^
        /// </summary>
        public bool? RequestSpecialCharInPassword { get; set; }

        /// <summary>
        /// Gets or sets value indicating whether or not user name could be used as password.
        /// True: username allowed as password; False: username not allowed as password.
        /// </summary>
        public bool? AllowNameAsPassword { get; set; }

        #endregion

        /// <summary>
        /// Serializes user security settings.
        /// </summary>
        /// <returns>Serialized stream data.</returns>
        public string Serialize()
        {
            // Writes one value per line in a fixed order: header, version, six numbers, then six
            // booleans; Deserialize reads by position, so the order here and there must match.
            var builder = new StringBuilder();
            builder.AppendLine(Header);
            builder.AppendLine(Version.ToString());
            builder.AppendLine(NumberToString(MinimumPasswordLength));
            builder.AppendLine(NumberToString(MaximumPasswordLength));
            builder.AppendLine(NumberToString(MaximumBadLoginAttemps));
            builder.AppendLine(NumberToString(MaximumPasswordLifeTime));
            builder.AppendLine(NumberToString(MaximumPasswordHistorySize));
            builder.AppendLine(NumberToString(MaximumNumberOfRepeatedCharacters));
            builder.AppendLine(BooleanToString(UseCaseSensitivePassword));
            builder.AppendLine(BooleanToString(RequestLowerCharInPassword));
            builder.AppendLine(BooleanToString(RequestUpperCharInPassword));
            builder.AppendLine(BooleanToString(RequestNumberInPassword));
            builder.AppendLine(BooleanToString(RequestSpecialCharInPassword));
            builder.AppendLine(BooleanToString(AllowNameAsPassword));

            return builder.ToString();
        }

        /// <summary>
        /// Deserializes user security settings.
        /// </summary>
        /// <param name="stream">Serialization stream.</param>
        /// <returns>Object containing user security settings.</returns>
        /// <exception cref="RepositoryException">Serialization stream is badly formed.</exception>
        public static UserSecuritySettings Deserialize(string stream)
        {
            // Null, empty or whitespace input yields settings with every value unset.
            var result = new UserSecuritySettings();

            if (string.IsNullOrWhiteSpace(stream))
            {
                return result;
            }

            // Carriage returns are removed and empty lines dropped, so Windows and Unix line
            // endings both parse; unset values are written as a single space so their lines are
            // not dropped.
            var splitted = stream.Replace("\r", string.Empty).Split(new[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

            // Needs at least the header and version lines and an exact header match; otherwise the
            // input is rejected before any parsing.
            if ((splitted.Length < 2) || (splitted[0] != Header))
            {
                throw new RepositoryException(result.GetType(), "The user security stream stream is invalid.");
            }
            try
            {
                // Any version from 1 up is read with the version 1 layout.
                int version = Convert.ToInt32(splitted[1]);
                if (version >= 1)
                {
                    // The version 1 layout has 14 lines: header, version and twelve values.
                    if (splitted.Length == 14)
                    {
                        result.MinimumPasswordLength = StringToNumber(splitted[2]);
                        result.MaximumPasswordLength = StringToNumber(splitted[3]);
                        result.MaximumBadLoginAttemps = StringToNumber(splitted[4]);
                        result.MaximumPasswordLifeTime = StringToNumber(splitted[5]);
                        result.MaximumPasswordHistorySize = StringToNumber(splitted[6]);
                        result.MaximumNumberOfRepeatedCharacters = StringToNumber(splitted[7]);
                        result.UseCaseSensitivePassword = StringToBoolean(splitted[8]);
                        result.RequestLowerCharInPassword = StringToBoolean(splitted[9]);
                        result.RequestUpperCharInPassword = StringToBoolean(splitted[10]);
                        result.RequestNumberInPassword = StringToBoolean(splitted[11]);
                        result.RequestSpecialCharInPassword = StringToBoolean(splitted[12]);
                        result.AllowNameAsPassword = StringToBoolean(splitted[13]);
                    }
                    else
                    {
                        throw new RepositoryException(result.GetType(), "Unexpected stream content.");
                    }
                }
                else
                {
                    throw new RepositoryException(result.GetType(), "The version {0} is not supported.", version);
                }
            }
            catch (Exception exc)
            {
                // Every failure inside, including the RepositoryExceptions thrown above and number
                // format errors, is wrapped into one exception with the original as the inner
                // exception.
                throw new RepositoryException(result.GetType(), exc, "User security stream format is not supported.");
            }

            return result;
        }

        /// <summary>
        /// Converts nullable number to string.
        /// </summary>
        /// <param name="number">Number to be converted to string.</param>
        /// <returns>String representation of number or indication that there was not value at all.</returns>
        private static string NumberToString(int? number)
        {
            // A missing value becomes a single space, for example null gives " " and 8 gives "8".
            return (number != null) ? number.Value.ToString() : NullString;
        }

        /// <summary>
        /// Converts string to nullable number.
        /// </summary>
        /// <param name="text">String to be converted to number.</param>
        /// <returns>Number value or no value.</returns>
        private static int? StringToNumber(string text)
        {
            int? result = null;
            if (text != NullString)
            {
                // Any text other than the null marker must be an integer, or Convert throws and
                // Deserialize reports the stream as unsupported.
                result = Convert.ToInt32(text);
            }
            return result;
        }

        /// <summary>
        /// Converts nullable boolean to string.
        /// </summary>
        /// <param name="boolean">Boolean value to be converted to string.</param>
        /// <returns>String representation of boolean or indication that there was not value at all.</returns>
        private static string BooleanToString(bool? boolean)
        {
            return (boolean != null) ? (!boolean.Value ? FalseValue : TrueValue) : NullString;
        }

        /// <summary>
        /// Converts string to nullable boolean.
        /// </summary>
        /// <param name="text">String to be converted to boolean value.</param>
        /// <returns>Boolean value or no value.</returns>
        private static bool? StringToBoolean(string text)
        {
            bool? result = null;
            if (text != NullString)
            {
                // Only "1" gives true; any other text that is not the null marker gives false.
                result = (text == TrueValue) ? true : false;
            }
            return result;
        }
    }
}
