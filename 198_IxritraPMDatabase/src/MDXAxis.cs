/*
 * Describes one query axis: its position, the set placed on it, whether empty tuples are dropped,
 * and the axis's own property list. Set and Properties stay null until assigned.
 */
namespace Ixritra.PM.Database
{
	public class MDXAxis
	{

        /// <summary>
        /// Specifies the Slicer axis
        /// </summary>
        public const int Slicer = -1;


        #region Private 

		private int _axisPosition;
		private MDXSet _axisSet;
		private bool _doNonEmpty;
		private MDXPropertyCollection _properties;
        #endregion


		#region Properties

		/// <summary>
		/// MDXAxisCollection uses this as both its sort key and its uniqueness key. Changing it
		/// after the axis is added does not re-sort the collection.
		/// </summary>
		public int Position
		{
			get
			{
				return _axisPosition; 
			}
			set
			{
				_axisPosition = value; 
			}
		}

		public MDXSet Set
		{
			get
			{
				return _axisSet; 
			}
			set
			{
				_axisSet = value; 
			}
		}

		public bool NonEmpty
		{
			get
			{
				return _doNonEmpty; 
			}
			set
			{
				_doNonEmpty = value; 
			}
		}

		public MDXPropertyCollection Properties
		{
			get
			{
				return _properties; 
			}
			set
			{
				_properties = value; 
			}
		}

		#endregion
	}
}
