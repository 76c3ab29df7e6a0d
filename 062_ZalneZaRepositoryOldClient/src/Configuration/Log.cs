using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.OldClient.Configuration
{
	/// <summary>
	/// Contains log definition: sinks and filters.
	/// </summary>
	public class Log
	{
		#region Properties

		/// <summary>
		/// Gets the collection of all available sinks.
		/// </summary>
        public Sinks Sinks { get; private set; }

		/// <summary>
		/// Gets the collection of all available filters.
		/// </summary>
        public Filters Filters { get; private set; }

		#endregion
		#region Ctor

        public Log()
        {
            Sinks = new Sinks();
            Filters = new Filters();
        }
		#endregion
		#region Internal methods

		/// <summary>
		/// Both collections are replaced with deep copies, so changes to the copy never reach this
		/// configuration.
		/// </summary>
		internal Log DeepCopy()
		{
			Log log = new Log();
			log.Sinks = Sinks.DeepCopy();
			log.Filters = Filters.DeepCopy();
			return log;
		}

		internal void Save(XmlBuilder builder)
		{
			builder.BeginElement("Log");
			Sinks.Save(builder);
			Filters.Save(builder);
			builder.EndElement();
		}

		internal void Load(XmlLoader loader)
		{
			// With no Log element nothing is loaded and the current sinks and filters stay as they
			// are.
			if (loader.SelectElement("Log"))
			{
				Sinks.Load(loader);
				Filters.Load(loader);
				loader.UnselectElement();
			}
		}

        internal void Refresh(XmlLoader loader)
        {
            // Sinks and filters are updated in place, which keeps references held by callers
            // valid.
            if (loader.SelectElement("Log"))
            {
                Sinks.Refresh(loader);
                Filters.Refresh(loader);
                loader.UnselectElement();
            }
        }
		#endregion
	}
}
