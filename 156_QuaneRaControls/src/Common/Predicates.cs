/*
 * Builds reusable match predicates: nodes with a given ID, or tree nodes whose Text equals a
 * string.
 */
namespace QuaneRaControls.Common
{
    using System;
	
	public static class Predicates
	{
        public static Predicate<INode> ByID(int id)
	    {
	        return n => n.ID == id;
	    } 

        public static Predicate<ITreeNode> ByText(string name)
        {
            return n => string.Compare(n.Text, name) == 0;
        }
	}
}
