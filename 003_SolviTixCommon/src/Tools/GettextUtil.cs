namespace SolviTix.Common.Tools
{
    /// <summary>
    /// Translation of the texts of the import classes (the same lookup as SolviTix.Common.T: the text,
    /// scoped by the calling type, in StringResourcePMC).
    /// </summary>
    internal class GettextUtil : SolviTix.Common.T
    {
    }

    /// <summary>The translation of the table-content importer's texts (see GettextUtil).</summary>
    internal class ImporterGlobalization : GettextUtil
    {
    }

    /// <summary>The translation of the file-content importer's texts (see GettextUtil).</summary>
    internal class Localization : GettextUtil
    {
    }
}

namespace SolviTix.Common
{
    /// <summary>The translation of the database operators' texts (see T).</summary>
    internal class m : T
    {
    }
}

namespace SolviTix.Common.ImportExport
{
    /// <summary>The translation of the transport tools' texts (see SolviTix.Common.T).</summary>
    internal class mcTMTran : T
    {
    }
}

namespace SolviTix.Common.ImportExport.ExporterClasses
{
    /// <summary>The translation of the exporters' texts (see SolviTix.Common.T).</summary>
    internal class Globalization : T
    {
    }
}
