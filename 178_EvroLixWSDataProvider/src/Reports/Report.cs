namespace EvroLix.WSDataProvider.Reports
{
    public class Report : ReportObject
    {
        public Report()
        {
            // The other settings start at false and the enum's zero value.
            Type = ReportType.Unknown;
        }

        public ReportType Type { get; set; }

        public bool VisibleInViewer { get; set; }

        public bool UseImmediateWriteback { get; set; }

        public WritebackBehavior WritebackBehavior { get; set; }

        /// <summary>
        /// Names and attribute-versus-element choices must match Save for
        /// settings to survive a round trip.
        /// </summary>
        protected override void Load(QuateTo.Tools.Xml.XmlLoader loader)
        {
            base.Load(loader);

            ((QuateTo.Tools.Xml.XmlLoader)loader).ReadAttribute<ReportType>("Type", value => { Type = value; });
            ((QuateTo.Tools.Xml.XmlLoader)loader).ReadElement<bool>("VisibleInViewer", value => { VisibleInViewer = value; });
            ((QuateTo.Tools.Xml.XmlLoader)loader).ReadElement<bool>("UseImmediateWriteback", value => { UseImmediateWriteback = value; });
            ((QuateTo.Tools.Xml.XmlLoader)loader).ReadElement<WritebackBehavior>("WritebackBehavior", value => { this.WritebackBehavior = value; });
        }

        /// <summary>
        /// Type goes out as an attribute, the other settings as child
        /// elements.
        /// </summary>
        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            base.Save(builder);

            ((QuateTo.Tools.Xml.XmlBuilder)builder).AddAttribute<ReportType>("Type", Type);
            ((QuateTo.Tools.Xml.XmlBuilder)builder).AddElement<bool>("VisibleInViewer", VisibleInViewer);
            ((QuateTo.Tools.Xml.XmlBuilder)builder).AddElement<bool>("UseImmediateWriteback", UseImmediateWriteback);
            ((QuateTo.Tools.Xml.XmlBuilder)builder).AddElement<WritebackBehavior>("WritebackBehavior", this.WritebackBehavior);
        }
    }
}
