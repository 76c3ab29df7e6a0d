using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <summary>
    /// Represents a project's data source settings specific to MPC.
    /// </summary>
    public class MpcProjectDataSourceSettings : OlapProjectDataSourceSettings
    {
        /// <summary>
        /// Gets or sets the measure dimension.
        /// </summary>
        /// <value>
        /// The measure dimension.
        /// </value>
        public string MeasureDimension { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether the dimension members are sorted.
        /// </summary>
        /// <value>
        /// <c>true</c> if the dimemsnion members are sorted; otherwise, <c>false</c>.
        /// </value>
        public bool SortDimensions { get; set; }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override bool Deserialize(XmlLoader loader)
        {
            if (!loader.SelectElement("MPC"))
                return false;
            // The base OLAP fields are read inside the MPC element, so Serialize must write them
            // there in the same place.
            base.Deserialize(loader);
            loader.ReadElement<string>("MeasureDimension", delegate(string value)
            {
                MeasureDimension = value;
            });
            // A missing SortDimensions element defaults to true only for the XMLA driver; this
            // relies on base.Deserialize having already set Driver.
            if (!loader.ReadElement<bool>("SortDimensions", delegate(bool value)
            {
                SortDimensions = value;
            }))
                SortDimensions = Driver == OlapDriver.XMLA;
            loader.UnselectElement();
            return true;
        }

        /// <summary>
        /// Inherited method.
        /// </summary>
        protected override void Serialize(XmlBuilder builder)
        {
            builder.BeginElement("MPC");
            base.Serialize(builder);
            builder.AddElement("MeasureDimension", MeasureDimension);
            builder.AddElement("SortDimensions", SortDimensions);
            builder.EndElement();
        }
    }
}
