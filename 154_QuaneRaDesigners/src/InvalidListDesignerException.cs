namespace QuaneRa.Designers
{
    using AlnoLix.Tools;

    /// <summary>
    /// Represents an exception that is thrown in case of requesting
    /// some list designer for a non-suitable type of list.
    /// </summary>
    public class InvalidListDesignerException :
        DWCoreException
    {
        /// <summary>
        /// The message is fixed, so every instance reports the same text.
        /// </summary>
        public InvalidListDesignerException()
            : base("There is no suitable list designer for this type of list.")
        {
        }
    }
}
