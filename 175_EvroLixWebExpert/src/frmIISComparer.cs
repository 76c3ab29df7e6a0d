/*
 * Compares two snapshots of IIS metabase properties, each a Hashtable of property name to string
 * value. The first button dumps one path into the first box and keeps the table. The second button
 * dumps a second path into the second box and then sorts the differences into three boxes: keys in
 * both with different values, keys only in the second dump, and keys only in the first. Each entry
 * is written as the key on one line and its tab-indented value on the next.
 */
namespace EvroLix.WebExpert
{
    using System;
    using EvroLix.WebConfiguration;

    public partial class frmIISComparer : System.Windows.Forms.Form
    {
        /// <summary>
        /// Null until btnDump1 has been clicked; it is kept between clicks and replaced on each new
        /// dump.
        /// </summary>
        private System.Collections.Hashtable m_refDumpOneCollection;
        private System.Collections.Hashtable m_refDumpTwoCollection;

        public frmIISComparer()
        {
            InitializeComponent();
        }

        private void btnDump1_Click(object sender, System.EventArgs e)
        {
            richTextBox1.Clear();

            m_refDumpOneCollection = IISConfiguration.DumpProperties2(string.Format("IIS://localhost/W3SVC/1/Root/{0}",txtItem.Text));

            // Hashtable enumeration order is unspecified, so entries are not listed in sorted
            // order; each value is cast to string, and any other value type would throw.
            foreach (string key in m_refDumpOneCollection.Keys)
            {
                richTextBox1.AppendText(key);
                richTextBox1.AppendText("\r\n");
                richTextBox1.AppendText("\t");
                richTextBox1.AppendText((string)m_refDumpOneCollection[key]);
                richTextBox1.AppendText("\r\n");
            }
        }

        /// <summary>
        /// The comparison reads m_refDumpOneCollection, so it runs only once btnDump1 has run.
        /// </summary>
        private void btnDump2AndCompare_Click(object sender, System.EventArgs e)
        {
            // All four output boxes are cleared so that a repeated click does not append to the
            // previous results.
            richTextBox2.Clear();
            richTextBox3.Clear();
            richTextBox4.Clear();
            richTextBox5.Clear();

            m_refDumpTwoCollection = IISConfiguration.DumpProperties2("IIS://localhost/W3SVC/1/Root/asws25");

            foreach (string key in m_refDumpTwoCollection.Keys)
            {
                richTextBox2.AppendText(key);
                richTextBox2.AppendText("\r\n");
                richTextBox2.AppendText("\t");
                richTextBox2.AppendText((string)m_refDumpTwoCollection[key]);
                richTextBox2.AppendText("\r\n");
            }

            // Without a first dump only the second box is filled and no comparison is made.
            if (m_refDumpOneCollection == null)
            {
                return;
            }

            // iterate keys in dump2

            foreach (string key in m_refDumpTwoCollection.Keys)
            {
                if (m_refDumpOneCollection.ContainsKey(key))
                {
                    string strOne = (string)m_refDumpOneCollection[key];
                    string strTwo = (string)m_refDumpTwoCollection[key];

                    // The comparison ignores case, so "True" and "true" count as equal and are not
                    // listed; the box shows only the second dump's value.
                    if (0 != string.Compare(strOne, strTwo, true /* case insensitive */))
                    {
                        richTextBox3.AppendText(key);
                        richTextBox3.AppendText("\r\n");
                        richTextBox3.AppendText("\t");
                        richTextBox3.AppendText(strTwo);
                        richTextBox3.AppendText("\r\n");
                    }
                }
                else
                {
                    richTextBox4.AppendText(key);
                    richTextBox4.AppendText("\r\n");
                    richTextBox4.AppendText("\t");
                    richTextBox4.AppendText((string)m_refDumpTwoCollection[key]);
                    richTextBox4.AppendText("\r\n");
                }
            }

           // iterate keys in dump1

            foreach (string key in m_refDumpOneCollection.Keys)
            {
                if (!m_refDumpTwoCollection.ContainsKey(key))
                {
                    richTextBox5.AppendText(key);
                    richTextBox5.AppendText("\r\n");
                    richTextBox5.AppendText("\t");
                    richTextBox5.AppendText((string)m_refDumpOneCollection[key]);
                    richTextBox5.AppendText("\r\n");
                }
            }
        }

        private void richTextBox5_TextChanged(object sender, System.EventArgs e)
        {

        }
    }
}
