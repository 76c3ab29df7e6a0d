/*
 * Selection filter tokens that carry no data of their own; each one's ToString gives its literal
 * text: a closing bracket, AND or OR.
 */
namespace AlnoLix.Tree
{
    public class SelectionCloseBracket : SelectionFilterBase
    {
        public SelectionCloseBracket() : base() { }
        public override string ToString() { return ")"; }
    }

    public class SelectionAND : SelectionFilterBase
    {
        public SelectionAND() : base() { }
        /// <summary>
        /// The spaces on both sides keep the keyword apart from neighbouring tokens if their texts
        /// are joined; the bracket gets none.
        /// </summary>
        public override string ToString() { return " AND "; }
    }

    public class SelectionOR : SelectionFilterBase
    {
        public SelectionOR() : base() { }
        public override string ToString() { return " OR "; }
    }
}
