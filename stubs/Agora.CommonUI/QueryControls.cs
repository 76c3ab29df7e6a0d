// Stands in for the Agora engine's query editing controls (Agora.CommonUI): the members the DataLink
// list designer (186) calls. No Agora engine is installed here, so the controls edit plain SQL text.
using System.Windows.Forms;
using System.Xml;
using Agora.Gateway;

namespace Agora.CommonUI
{
    /// <summary>The engine session and reference provider the query controls share.</summary>
    public class CommonUIBase
    {
        public static csAgora Agora { get; private set; }

        public static CommonUIReferenceProvider ReferenceProvider { get; set; }

        public static void Initialise(ref csAgora agora)
        {
            Agora = agora;
        }
    }

    /// <summary>The query definition editor: its SQL as text.</summary>
    public class QueryDefinitionControl : UserControl
    {
        private readonly TextBox txtDefinition = new TextBox { Multiline = true, Dock = DockStyle.Fill };
        private csAgora agora;

        public QueryDefinitionControl()
        {
            Controls.Add(txtDefinition);
        }

        public CommonUIReferenceProvider ReferenceProvider { get; set; }

        public string SQL
        {
            get { return txtDefinition.Text; }
            set { txtDefinition.Text = value; }
        }

        public void Initialise(csAgora agora)
        {
            this.agora = agora;
        }

        public void Persist(XmlWriter writer)
        {
            writer.WriteElementString("QueryDefinition", string.Empty);
        }

        public void Restore(XmlReader reader)
        {
            reader.MoveToContent();
        }
    }

    /// <summary>The SQL editor: a rich text box holding the statement.</summary>
    public class QuerySqlControl : UserControl
    {
        private readonly RichTextBox rtbQuerySqlBox = new RichTextBox { Dock = DockStyle.Fill };
        private csAgora agora;

        public QuerySqlControl()
        {
            Controls.Add(rtbQuerySqlBox);
        }

        private RichTextBox rtbQuerySql
        {
            get { return rtbQuerySqlBox; }
        }

        public string SQL
        {
            get { return rtbQuerySqlBox.Text; }
            set { rtbQuerySqlBox.Text = value; }
        }

        public void Initialise(ref csAgora agora)
        {
            this.agora = agora;
        }

        public void Persist(XmlWriter writer)
        {
            writer.WriteElementString("QuerySql", string.Empty);
        }

        public void Restore(XmlReader reader)
        {
            reader.MoveToContent();
        }
    }
}
