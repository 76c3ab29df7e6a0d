/*
 * Adds three permission flags to the shared report object XML form. Load and Save both call the
 * base first, so ID, UniqueName and the culture dictionaries come before the CanPrint, CanSchedule
 * and CanBurst attributes on the same element.
 */
using QuateTo.Tools.Xml;
using System;
using System.Runtime.Serialization;
namespace EvroLix.WSDataProvider.Books
{
    [DataContract]
    public class Book : ReportObject
    {
        [DataMember]
        public Boolean CanUseForPrinting { get; set; }
        [DataMember]
        public Boolean CanUseForScheduling { get; set; }
        [DataMember]
        public Boolean CanUseForBursting { get; set; }

        protected override void Load(XmlLoader loader)
        {
            base.Load(loader);

            // The XML attribute names are shorter than the property names. Save must write the
            // same three names, or the values will not survive a round trip.
            loader.ReadAttribute<Boolean>("CanPrint", value => this.CanUseForPrinting = value);
            loader.ReadAttribute<Boolean>("CanSchedule", value => this.CanUseForScheduling = value);
            loader.ReadAttribute<Boolean>("CanBurst", value => this.CanUseForBursting = value);
        }

        protected override void Save(XmlBuilder builder)
        {
            base.Save(builder);

            builder.AddAttribute<Boolean>("CanPrint", this.CanUseForPrinting);
            builder.AddAttribute<Boolean>("CanSchedule", this.CanUseForScheduling);
            builder.AddAttribute<Boolean>("CanBurst", this.CanUseForBursting);
        }
    }
}
