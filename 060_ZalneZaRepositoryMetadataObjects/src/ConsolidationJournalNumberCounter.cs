using System;
using ZalneZa.Common;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Helper class representing counter for specified journal type id and year
    /// </summary>
    public class ConsolidationJournalNumberCounter
    {
        /// <summary>
        /// Creates a new instance of ConsolidationJournalNumberCounter
        /// </summary>  
        public ConsolidationJournalNumberCounter(ObjectId journalType, int year, string period, string scenario, int lastNumber)
        {
            // Period and scenario are trimmed, so " Q1 " is stored as "Q1"; a null stays null and
            // HasPeriod or HasScenario is then false.
            JournalType = journalType;
            Year = year;
            if (period != null)
                Period = period.Trim();
            if (scenario != null)
                Scenario = scenario.Trim();
            LastNumber = lastNumber;
        }

        /// <summary>
        /// Gets journal type
        /// </summary>
        public ObjectId JournalType
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets year
        /// </summary>
        public int Year
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets last used number
        /// </summary>
        public int LastNumber
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets period
        /// </summary>
        public string Period
        {
            get;
            private set;
        }

        /// <summary>
        /// Gets scenario
        /// </summary>
        public string Scenario
        {
            get;
            private set;
        }

        /// <summary>
        /// Determines whether the counter has specified period.
        /// </summary>
        public bool HasPeriod
        {
            // A period that is empty, either given empty or made empty by trimming whitespace,
            // counts as no period.
            get { return !string.IsNullOrEmpty(Period); }
        }

        /// <summary>
        /// Determines whether the counter has specified scenario.
        /// </summary>
        public bool HasScenario
        {
            // As with Period, an empty or whitespace-only scenario counts as no scenario.
            get { return !string.IsNullOrEmpty(Scenario); }
        }
    }
}
