/*
 * Holds the key of one consolidation journal numbering counter (journal type, year, optional
 * period and scenario) and the last number issued; every value is set once by the constructor and
 * exposed read-only.
 */
namespace AlnoLix.Tree
{
    public class ConsolidationJournalNumberCounter
    {
        public ConsolidationJournalNumberCounter(System.Guid journalType, int year, string period, string scenario, int lastNumber)
        {
            this.JournalType = journalType;
            this.Year = year;
            // A null period or scenario stays null; any other value is trimmed, so a blank value
            // becomes empty and HasPeriod or HasScenario reports false in both cases.
            if (period != null)
            {
                this.Period = period.Trim();
            }
            if (scenario != null)
            {
                this.Scenario = scenario.Trim();
            }
            this.LastNumber = lastNumber;
        }

        public System.Guid JournalType { get; private set; }
        public int Year { get; private set; }
        public int LastNumber { get; private set; }

        public string Period { get; private set; }
        public string Scenario { get; private set; }

        public bool HasPeriod
        {
            get
            {
                return (!string.IsNullOrEmpty(this.Period));
            }
        }

        public bool HasScenario
        {
            get
            {
                return (!string.IsNullOrEmpty(this.Scenario));
            }
        }
    }
}
