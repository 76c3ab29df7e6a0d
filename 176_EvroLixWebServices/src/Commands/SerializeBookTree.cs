/*
 * Builds a command that asks the server to serialize a book tree, and parses the returned XML into
 * a tree or folder object. The object GUID and the mode are added as parameters after the base
 * ones. ExecuteTree and ExecuteFolder both run Execute and load the text into their own type. They
 * turn any exception into an error on the result and return the command status.
 */
using System;
using System.Text;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Books;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Command 
    /// <see cref="EvroLix.WSDataProvider.Commands.BookPrintWizard_SerializeBookTree"/>
    /// <para>Overloaded constructors allows to create command <c>SerializeBookTree</c> 
    /// with either 0 or 2 parameters :</para>
    /// <list type="table">
    /// <listheader>
    /// <item>Parameter ID</item>
    /// <item>Required</item>
    /// <item>Default</item>
    /// <item>Description</item>
    /// </listheader>
    /// <item>
    /// <term><c>guid</c></term>
    /// <description>No</description>
    /// <description>Not set</description>
    /// <description>unique identifier GUID which represents reference 
    /// on <c>EvroLix.WSDataProvider.Books.BookTree</c> on server side.</description>
    /// </item>
    /// <item><term><c>mode</c></term>
    /// <description>No</description>
    /// <description>Not set</description>
    /// <description>An option to work with existing <c>EvroLix.WSDataProvider.Books.BookTree</c></description>
    /// </item>
    /// </list>
    /// </summary>
    public class SerializeBookTree : BookPrintCommand
    {
        #region attributes

        /// <summary>
        /// Written as its decimal text in the Mode element; 0 when the parameterless constructor is
        /// used.
        /// </summary>
        private readonly int m_nMode;
        private readonly string m_sGUID;

        #endregion

        #region constructors

        /// <summary>
        /// Creates a command defining a root level <c>BookTree</c>
        /// <para>Client SIDE ONLY</para>
        /// </summary>
        /// <param name="guid">Defines a new root level BookTree GUID</param>
        /// <param name="mode"></param>
        public SerializeBookTree(string guid, int mode)
        {
            m_sCommandId = "BookPrintWizard_SerializeBookTree";
            m_sDescription = "Serializes the ReportBookTree.";
            m_sGUID = guid;
            m_nMode = mode;
        }

        /// <summary>
        /// Creates a command with an empty guid and mode 0.
        /// <para>Client SIDE ONLY</para>
        /// </summary>
        public SerializeBookTree() : this(string.Empty, 0)
        {
        }

        #endregion

        #region overridden

        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            // An empty GUID, as from the parameterless constructor, gives "<ObjGUID></ObjGUID>".
            buffer.Append("<ObjGUID>");
            buffer.Append(m_sGUID);
            buffer.Append("</ObjGUID>");
            buffer.Append("<Mode>");
            // For example, mode 2 is written as "<Mode>2</Mode>".
            buffer.Append(m_nMode);
            buffer.Append("</Mode>");
        }

        #endregion

        #region public methods

        /// <summary>
        /// The out value starts as null, so callers get null when Execute or loading fails. The
        /// failure is then recorded in Result and reflected in Status instead of being thrown.
        /// </summary>
        public CommandStatus ExecuteTree(out BookTree tree)
        {
            tree = null;

            try
            {
                string s = string.Empty;
                Execute(out s);
                tree = XmlObject.Load<BookTree>(s);
            }
            catch (Exception e)
            {
                Result.AddError(e);
            }

            return Status;
        }
        /// <summary>
        /// Same flow as ExecuteTree, but the response is loaded as a single folder instead of a
        /// whole tree.
        /// </summary>
        public CommandStatus ExecuteFolder(out BookFolder folder)
        {
            folder = null;

            try
            {
                string s = string.Empty;
                Execute(out s);
                folder = XmlObject.Load<BookFolder>(s);
            }
            catch (Exception e)
            {
                Result.AddError(e);
            }

            return Status;
        }

        #endregion
    }
}
