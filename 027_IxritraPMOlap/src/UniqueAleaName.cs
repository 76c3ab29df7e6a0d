using System;

namespace Ixritra.PM.Olap
{
    /// <summary>
    /// A static class that given an string and an index, where
    /// the index is between 0 and 1,679,615 returns a string of
    /// at most 8 characters.
    /// </summary>
    /// <remarks>
    /// Remove characters from the end of the string until there are 
    /// at most 3 characters, then convert the nameIndex to a 4-digit
    /// base 36 string with 0 padding and concatenates the characters.
    /// </remarks>
    public class UniqueAleaName
    {
        /// <summary>
        /// The max number of characters to start with when creating the new name
        /// </summary>
        private const int MaxOriginalNameCharacters = 3;

        /// <summary>
        /// A string that contains all valid characters that 
        /// can be used in the base 36 numbers
        /// </summary>
        private static string _validCharacters = "0123456789ABCDEFGHIJKLMNOPQRSTUVWXYZ";

        /// <summary>
        /// This value is just 36 for creating a Base 36 number
        /// </summary>
        private static readonly int _validCharacterCount = _validCharacters.Length;

        /// <summary>
        /// The maximum index value
        /// </summary>
        public static int MaxIndex = 1679615;

        /// <summary>
        /// Creates a name in the form
        ///     [XXX_0000]
        /// Where XXX are up to the first 3 characters of the original name
        /// and 0000 is a 4 digit base 36 number.
        /// </summary>
        /// <param name="originalName">A non-empty string</param>
        /// <param name="nameIndex">An integer between 0 and MaxIndex, which is 1,679,615</param>
        /// <returns>A string with at most 8 characters</returns>
        public static string CreateName(string originalName, int nameIndex)
        {
            // An empty string is also rejected, even though the exception type is
            // ArgumentNullException.
            if (string.IsNullOrEmpty(originalName))
            {
                throw new ArgumentNullException("originalName", "You must specify the original name.");
            }

            if (nameIndex < 0)
            {
                throw new ArgumentOutOfRangeException("nameIndex", nameIndex, "The nameIndex must be greater than or equal to 0.");
            }

            // MaxIndex is 36^4 - 1, the largest value that fits in 4 base-36 digits.
            if (nameIndex > MaxIndex)
            {
                throw new ArgumentOutOfRangeException("nameIndex", nameIndex, "The nameIndex must be equal to or less 1679615 to keep the base 36 number to 4 digits.");
            }

            // Remove chars so that there are only 3 chars in the orginalName string
            if (originalName.Length > MaxOriginalNameCharacters)
            {
                // Only the first 3 characters are kept, with case unchanged. For example,
                // "Account" becomes "Acc".
                originalName = originalName.Substring(0, MaxOriginalNameCharacters);
            }

            // Convert the base 10 nameIndex to the base 36 name
            string alphaIndex = ToBase36(nameIndex); // converts the index from base 10 to base 36

            // Create a string of '0' with length as the number of characters missing from the
            // base 36 number to get 4 characters.
            string paddedAlphaIndex = new string('0', 4 - alphaIndex.Length);

            // The base36 number with the 4 digit padding
            alphaIndex = paddedAlphaIndex + alphaIndex;

            // The aleaName
            originalName = originalName + "_" + alphaIndex;

            // Example: ("Account", 37) gives "Acc_0011", since 37 = 1*36 + 1 is "11", padded to
            // "0011". The result is at most 3 + 1 + 4 = 8 characters. Different inputs that share
            // the first 3 characters and the index produce the same name.
            return originalName;
        }

        /// <summary>
        /// A method that converts a base 10 number to a base 36 number.
        /// </summary>
        /// <param name="value">A base 10 number</param>
        /// <returns>A base 36 number represented as a string</returns>
        public static string ToBase36(int value)
        {
            // Example: 0 gives "0", 35 gives "Z", and 36 gives "10". CreateName passes at most
            // MaxIndex, which needs no more than 4 digits.
            if (value < 0)
            {
                throw new ArgumentOutOfRangeException("value", value, "The value must be greater than or equal to 0.");
            }

            // For printing, work out how many digits long it will be in base 36
            int i = 0;
            int iBase = 1;
            int iPowBase;

            // The termination condition is this. The value is between 0 and 35
            // for the upper bound of base ^ i - 1 hence the upper bound for i.
            while (true)
            {
                i++;
                // iPowBase is 36^(iBase-1), and i counts digits. The loop stops at the first i
                // where 36^i > value, so 36 needs i = 2.
                iPowBase = Convert.ToInt32(System.Math.Pow(_validCharacterCount, iBase - 1));

                // Get a new value for iBase. Record it here because it is compared
                // below.
                int iBaseBefore = iPowBase * _validCharacterCount;
                if (iBaseBefore > value)
                {
                    break;
                }

                iBase++;
            }

            string str = string.Empty;
            for (int j = i; j > 0; j--)
            {
                // This block sets up the index for the _validCharacters as well as updating
                // the value, so that the next digit can be evaluated, pow^j = base ^ i
                int newIPowBase = Convert.ToInt32(System.Math.Pow(_validCharacterCount, j - 1));
                // Integer division takes the current leading digit. Its range is 0 to 35 because
                // the remaining value is below 36^j.
                int digit = value / newIPowBase;
                str += _validCharacters[digit];
                int newBase = digit * newIPowBase;
                value -= newBase;
            }

            // After the last digit is taken with divisor 1, the value must be 0. Any remainder
            // means the digit count was wrong.
            if (value != 0)
            {
                // Assertion failed, the value should have ended up being 0 because
                // we have only added asside the amount of value for each base 36 digit.

                throw new InvalidOperationException("Failed to correctly convert the value.");
            }

            return str;
        }
    }
}
