/*
 * Holds a hierarchy's default member name, its levels and a link back to its dimension. Names and
 * unique names come from MDXElement. MDXCell.SetMember and MDXSet.ContainsDimension follow
 * ParentDimension from here.
 */
using System.Data.SqlClient;


namespace Ixritra.PM.Database
{
	public class MDXHierarchy : MDXElement
	{
		private string _defaultMember;
        private MDXDimension _parentDimension;
        private MDXLevelCollection _levels;

        public MDXHierarchy()
        {
        }
        #region Properties

        public string DefaultMember
        {
            get
            {
                return this._defaultMember; 
            }
			set
			{
				_defaultMember = value; 
			}
		}

		public MDXLevelCollection Levels
		{
			get
			{
				return this._levels; 
			}
			set
			{
				_levels = value; 
			}
		}

		public MDXDimension ParentDimension
		{
			get
			{
				return this._parentDimension; 
			}
			set
			{
				_parentDimension = value; 
			}
		}
		#endregion
	
	}
}
