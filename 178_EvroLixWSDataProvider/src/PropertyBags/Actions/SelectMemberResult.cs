/*
 * Carries three values, ClosedWithOk, SelectedMember and ReloadReportAfterCancel. Save writes each
 * as an XML element with the same name, and Load reads them back.
 */
using System.Windows.Forms;

using QuateTo.Tools.Xml;

namespace EvroLix.WSDataProvider.PropertyBags.Actions
{
	public class SelectMemberResult : XmlObject
	{
		public bool ReloadReportAfterCancel { get; set; }

		public bool ClosedWithOk { get; set; }

		public string SelectedMember { get; set; }

		protected override void Load(XmlLoader loader)
		{
			loader.ReadElement<bool>("ReloadReportAfterCancel", value => ReloadReportAfterCancel = value);
			loader.ReadElement<bool>("ClosedWithOk", value => ClosedWithOk = value);
			loader.ReadElement<string>("SelectedMember", value => SelectedMember = value);
		}

		protected override void Save(XmlBuilder builder)
		{
			builder.AddElement("ReloadReportAfterCancel", ReloadReportAfterCancel);
			builder.AddElement("ClosedWithOk", ClosedWithOk);
			builder.AddElement("SelectedMember", SelectedMember);
		}
	}
}
