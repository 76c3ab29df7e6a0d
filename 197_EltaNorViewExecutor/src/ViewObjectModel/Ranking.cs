/*
 * Keeps ranking settings: the ranking type, how many values are ranked, and foreground and
 * background colours for ranked values. A new instance has NoRanking, a count of 0, the colour
 * string FF0000 for the foreground and FFFFFF for the background. Type and Count serialize as
 * attributes and the colours as elements.
 */
namespace EltaNor.ViewExecutor.ViewObjectModel
{
    using System;
    using System.Xml.Serialization;

    [Serializable]
    public class Ranking : ViewFireEvents
    {
        private RankingType type;
        private int count;
        private Color fColorRankedValues;
        private Color bColorRankedValues;

        public Ranking()
        {
            this.type = RankingType.NoRanking;
            this.count = 0;
            this.fColorRankedValues = new Color();
            this.bColorRankedValues = new Color();
            this.bColorRankedValues.Value = @"FFFFFF";
            this.fColorRankedValues.Value = @"FF0000";
        }

        [XmlAttribute("Type")]
        public RankingType Type
        {
            get { return this.type; }
            set
            {
                // Only this setter ties the two values together. Choosing NoRanking zeroes Count,
                // but setting Count afterwards, say to 5, keeps 5 even under NoRanking.
                this.type = value;
                if (this.type == RankingType.NoRanking)
                {
                    this.count = 0;
                }
            }
        }

        [XmlAttribute("Count")]
        public int Count
        {
            get { return this.count; }
            set { this.count = value; }
        }

        [XmlElement("FColorRankedValues")]
        public Color FColorRankedValues
        {
            get { return this.fColorRankedValues; }
            set { this.fColorRankedValues = value; }
        }

        [XmlElement("BColorRankedValues")]
        public Color BColorRankedValues
        {
            get { return this.bColorRankedValues; }
            set { this.bColorRankedValues = value; }
        }
    }
}
