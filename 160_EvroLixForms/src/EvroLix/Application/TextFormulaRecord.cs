/*
 * Marks a formula record as text and returns both its localized and persistent values wrapped in
 * double quotes, so a base value abc comes back as "abc".
 */
namespace EvroLix.Application
{
    internal class TextFormulaRecord : FormulaRecord
    {
        public TextFormulaRecord(int originalOffset, string originalText) : base(originalOffset, originalText) { }

        public override FormulaRecordType Type
        {
            get
            {
                return FormulaRecordType.Text;
            }
        }

        public override string LocalizedValue
        {
            get
            {
                return "\"" + base.LocalizedValue + "\"";
            }
        }

        public override string PersistentValue
        {
            get
            {
                // Same quoting as LocalizedValue, so the two forms differ only in what the base
                // class returns.
                return "\"" + base.PersistentValue + "\"";
            }
        }
    }
}
