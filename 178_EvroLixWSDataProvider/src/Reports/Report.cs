/*
 * Holds a report's type, viewer visibility and writeback settings, and carries them to and from
 * XML by overriding the base Load and Save hooks. Each hook hands off to the base class first and
 * then handles these four settings under the same names.
 */
namespace EvroLix.WSDataProvider.Reports
{
    public class Report : ReportObject
    {
        public Report()
        {
            // A new report has the Unknown type until a caller sets it or Load reads one.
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
            // The base class reads its inherited settings before this class reads its own, the
            // same order Save writes them in.
            base.Load(loader);

            loader.ReadAttribute<ReportType>("Type", value => { Type = value; });
            loader.ReadElement<bool>("VisibleInViewer", value => { VisibleInViewer = value; });
            loader.ReadElement<bool>("UseImmediateWriteback", value => { UseImmediateWriteback = value; });
            // The this qualifier makes clear that the property is meant, not the enum type of the
            // same name.
            loader.ReadElement<WritebackBehavior>("WritebackBehavior", value => { this.WritebackBehavior = value; });
        }

        /// <summary>
        /// Type goes out as an attribute, the other settings as child
        /// elements.
        /// </summary>
        protected override void Save(QuateTo.Tools.Xml.XmlBuilder builder)
        {
            // The base content is written first, mirroring the order in Load.
            base.Save(builder);

            builder.AddAttribute<ReportType>("Type", Type);
            builder.AddElement<bool>("VisibleInViewer", VisibleInViewer);
            builder.AddElement<bool>("UseImmediateWriteback", UseImmediateWriteback);
            builder.AddElement<WritebackBehavior>("WritebackBehavior", this.WritebackBehavior);
        }
    }
}
