using System.Data.SqlClient;


namespace Ixritra.PM.Database
{
	/// <summary>
	/// Base for named cube elements. Every field starts null, including Properties, and no
	/// collection is created here, so callers assign one before adding to it.
	/// </summary>
	public abstract class MDXElement
    {
		private string _caption;
        private string _description;
        private string _name;
		private MDXPropertyCollection _properties;
		private string _uniqueName;
        
		#region Properties


        public string Caption
		{
			get
			{
				return _caption; 
			}
			set
			{
				_caption = value; 
			}
		}

		public string Description
		{
			get
			{
				return _description; 
			}
			set
			{
				_description = value; 
			}
		}
		
		public string Name
		{
			get
			{
				return _name; 
			}
			set
			{
				_name = value; 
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

		public string UniqueName
		{
			get
			{
				return _uniqueName;
			}
			set
			{
				_uniqueName = value;
			}
		}

		#endregion

    }
}
