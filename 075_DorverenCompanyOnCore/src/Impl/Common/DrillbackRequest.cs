namespace Dorveren.CompanyOn.Core.Impl.Common
{
    /// <summary>
    /// A drill-back request as the client sends it in JSON: the target logical id and view, and
    /// the values that fill the view's URL template.
    /// </summary>
    public class DrillbackRequest
    {
        public string LogicalId { get; set; }
        public string ViewId { get; set; }
        public string Location { get; set; }
        public string AccountingEntity { get; set; }
        public string ApplicationInstanceIdentifier { get; set; }
        public string ID1 { get; set; }
        public string ID2 { get; set; }
        public string ID3 { get; set; }
        public string ID4 { get; set; }
        public string ID5 { get; set; }
        public string ID6 { get; set; }
        public string ID7 { get; set; }
        public string ID8 { get; set; }
        public string ID9 { get; set; }
        public string ID10 { get; set; }
        public string ID11 { get; set; }
        public string ID12 { get; set; }
        public string ID13 { get; set; }
        public string ID14 { get; set; }
        public string ID15 { get; set; }
    }
}
