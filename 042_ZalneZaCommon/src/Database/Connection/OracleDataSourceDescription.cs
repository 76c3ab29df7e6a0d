/*
 * Describes an Oracle data source in one of two forms, chosen by UseAdvancedDescription. Host and
 * Port read and write either private fields or the descriptor. Parse picks the form from the text,
 * and MakeEmpty resets both stores.
 */
using ZalneZa.Common.Database.Oracle;

namespace ZalneZa.Common.Database.Connection
{
    /// <summary>
    /// Oracle data source: either a plain name (a net service name or "host:port/service") kept as
    /// the host, or a full "(DESCRIPTION=...)" descriptor kept in AdvancedDescription. While
    /// UseAdvancedDescription is set, Host and Port are those of the descriptor.
    /// </summary>
    public sealed class OracleDataSourceDescription : DataSourceDescriptionBase
    {
        private string _host;
        private int? _port;

        public OracleDataSourceDescription()
        {
            // Never null after construction, so the advanced branches can dereference it without a
            // check.
            AdvancedDescription = new OracleNetServiceDescription();
        }

        public bool UseAdvancedDescription { get; set; }

        public OracleNetServiceDescription AdvancedDescription { get; private set; }

        public override string Host
        {
            // The flag only chooses which store to use. Switching it copies nothing, so each form
            // keeps its own values.
            get { return UseAdvancedDescription ? AdvancedDescription.Host : _host; }
            set
            {
                if (UseAdvancedDescription)
                    AdvancedDescription.Host = value;
                else
                    _host = value;
            }
        }

        public override int? Port
        {
            get { return UseAdvancedDescription ? AdvancedDescription.Port : _port; }
            set
            {
                if (UseAdvancedDescription)
                    AdvancedDescription.Port = value ?? 1521;
                else
                    _port = value;
            }
        }

        public override string ToString()
        {
            if (UseAdvancedDescription)
                return AdvancedDescription.ToString();

            // Host "db1" with port 1522 gives "db1:1522"; with no port it gives the host alone.
            return _port.HasValue ? string.Format("{0}:{1}", _host, _port.Value) : _host;
        }

        protected override void Parse(string dataSource)
        {
            // A null result means plain text. That text becomes the host whole, so
            // "host:port/service" is not split, and the previous descriptor is kept but unused.
            var advanced = OracleNetServiceDescription.ParseOrNull(dataSource);
            UseAdvancedDescription = (advanced != null);
            if (UseAdvancedDescription)
            {
                AdvancedDescription = advanced;
                return;
            }

            _host = dataSource;
            _port = null;
        }

        protected override void MakeEmpty()
        {
            UseAdvancedDescription = false;
            // A fresh descriptor keeps AdvancedDescription non-null after reset.
            AdvancedDescription = new OracleNetServiceDescription();
            _host = null;
            _port = null;
        }
    }
}
