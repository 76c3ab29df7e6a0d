using System.Data.SqlClient;


namespace Ixritra.PM.Database
{
	/// <summary>
	/// Base for named cube elements. Every field starts null, including Properties, and no
	/// collection is created here, so callers assign one before adding to it.
	/// </summary>
	public abstract partial class MDXElement
    {
		private MDXPropertyCollection _properties;
        
		// Caption, Description, Name and UniqueName stand in MDXElement.NamesAndParents.cs.
		#region Properties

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
