/*
 * Requests the report catalog's tree starting from an object's GUID, with a mode and a level. The
 * reply is parsed as either a whole ReportTree or a single Folder. Both typed Execute overloads go
 * through the private Load<T>, which runs the raw command and records any failure in Result.
 */
using System;
using System.Text;
using EvroLix.WSDataProvider;
using EvroLix.WSDataProvider.Reports;

namespace EvroLix.WebServices.Commands
{
    /// <summary>
    /// Serializes the report tree of the report catalog from the object with the given GUID (the root when empty),
    /// in the given mode and down to the given level (-1: all).
    /// </summary>
    public class SerializeReportTree : Command
    {
        private readonly string m_sGUID;
        private readonly int m_nMode;
        private readonly int m_nLevel;

        public SerializeReportTree(string guid, int mode, int level)
        {
            m_sCommandId = "SerializeReportTree";
            m_sDescription = "Serializes the ReportTree.";
            m_sGUID = guid;
            m_nMode = mode;
            m_nLevel = level;
        }

        /// <summary>
        /// After the base children, the values are written in the order ObjGUID, Mode, Level.
        /// </summary>
        protected override void OnWriteParametersNodeChildren(ref StringBuilder buffer)
        {
            base.OnWriteParametersNodeChildren(ref buffer);
            buffer.Append("<ObjGUID>").Append(m_sGUID).Append("</ObjGUID>");
            buffer.Append("<Mode>").Append(m_nMode).Append("</Mode>");
            buffer.Append("<Level>").Append(m_nLevel).Append("</Level>");
        }

        public CommandStatus Execute(out ReportTree tree)
        {
            tree = Load<ReportTree>();
            return Status;
        }

        public CommandStatus Execute(out Folder folder)
        {
            folder = Load<Folder>();
            return Status;
        }

        /// <summary>
        /// Returns null when the command or the parse throws, with the exception recorded in
        /// Result. The callers' out values are then null, and Status tells them why.
        /// </summary>
        private T Load<T>() where T : XmlObject, new()
        {
            try
            {
                string s = string.Empty;
                // With a string argument this resolves to the inherited Execute(out string), not
                // to the ReportTree or Folder overloads, so Load does not call itself again.
                Execute(out s);
                return XmlObject.Load<T>(s);
            }
            catch (Exception e)
            {
                Result.AddError(e);
                return null;
            }
        }
    }
}
