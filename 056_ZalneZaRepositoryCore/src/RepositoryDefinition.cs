using System;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// What this engine defines about the repository schema: the schema version it runs on, the system
    /// columns of every object row and the codes the per-object-type stored procedures are named by.
    /// </summary>
    internal static class RepositoryDefinition
    {
        /// <summary>
        /// The schema version this engine runs on (the schema scripts create it).
        /// </summary>
        public static readonly DatabaseVersion DatabaseVersion = new DatabaseVersion(1, 14, 1, 1);

        /// <summary>
        /// The system columns each stored row holds after the object's own columns and before its lazy
        /// ones, in their order; a lazy property's data index is its position without them plus their count.
        /// </summary>
        public static readonly string[] SystemColumns = { "StampTime", "StampStatus", "StampActor", "StampVersion", "StampComment", "IsStatic", "IsInitial", "UcParentId" };

        public static readonly int NumberOfSystemColumns = SystemColumns.Length;

        /// <summary>
        /// The prefix of the select procedure of a kind; a procedure is named prefix, object type short name, database version.
        /// </summary>
        public static string SpCode(SelectSpCode code)
        {
            switch (code)
            {
                case SelectSpCode.SelectId: return "sl";
                case SelectSpCode.SelectWhere: return "sw";
                case SelectSpCode.SelectStatus: return "ss";
                case SelectSpCode.SelectExtended: return "se";
                case SelectSpCode.SelectHistory: return "sh";
                case SelectSpCode.SelectExtendedHistory: return "sy";
                case SelectSpCode.SelectBlanco: return "sb";
                case SelectSpCode.SelectVersion: return "sn";
                case SelectSpCode.SelectVisible: return "sv";
                case SelectSpCode.SelectForRefresh: return "sr";
                case SelectSpCode.SelectVersionPage: return "sq";
                default: throw new ArgumentOutOfRangeException("code", code, null);
            }
        }

        /// <summary>
        /// The prefix of the write procedure of a kind; deleting and undeleting share a procedure.
        /// </summary>
        public static string SpCode(ActionSpCode code)
        {
            switch (code)
            {
                case ActionSpCode.Checkout: return "so";
                case ActionSpCode.CheckoutAll: return "sp";
                case ActionSpCode.Checkin: return "si";
                case ActionSpCode.CheckinAll: return "sj";
                case ActionSpCode.UndoCheckout: return "su";
                case ActionSpCode.UndoCheckoutAll: return "st";
                case ActionSpCode.Insert: return "sa";
                case ActionSpCode.Update: return "sc";
                case ActionSpCode.UpdateProperty: return "sx";
                case ActionSpCode.Delete:
                case ActionSpCode.UnDelete: return "sd";
                case ActionSpCode.DeleteAll:
                case ActionSpCode.UnDeleteAll: return "sg";
                default: throw new ArgumentOutOfRangeException("code", code, null);
            }
        }
    }
}
