/*
 * Maps select and action enum values onto short string codes held as constants, through two static
 * SPCode overloads that share the same switch pattern. The class holds no state and the private
 * constructor blocks instances, so callers use its constants and overloads directly.
 */
using System;
using System.Data.SqlClient;

using AlnoLix.ServerAPI;
using AlnoLix.Tools;

namespace AlnoLix.ServerLibrary {
	/// <summary>
	/// Definitions
	/// </summary>
	internal sealed class Definition {

		/// <summary>
		/// Kept in upper case, the same form DWCoreProperties uses for its keys.
		/// </summary>
		internal const string nameStampTime = "STAMPTIME";
		/// <summary>
		/// OLE DB provider fragment of a connection string; the trailing semicolon separates it
		/// from any key/value pairs that follow.
		/// </summary>
		internal const string nameSQLDriver = "Provider=SQLOLEDB;";
		internal const string defSelectID = "sl";
		internal const string defSelectWhere = "sw";
		internal const string defSelectStatus = "ss";
		internal const string defSelectExtended = "se";
		internal const string defSelectHistory = "sh";
		internal const string defSelectHistoryExtended = "sy";
		internal const string defSelectBlanco = "sb";
		internal const string defInsert = "sa";
		internal const string defUpdate = "sc";
		internal const string defDelete = "sd";
		internal const string defDeleteAll = "sg";
		internal const string defUnDelete = "sd";
		internal const string defUnDeleteAll = "sg";
		internal const string defUpdateProperty = "sx";

		/// <summary>
		/// The checkout and checkin codes are returned only by the EnumActionSPCode overload.
		/// </summary>
		internal const string defCheckout = "so";
		internal const string defCheckoutAll = "sp";
		internal const string defCheckin = "si";
		internal const string defCheckinAll = "sj";
		internal const string defUndoCheckout = "su";
		internal const string defUndoCheckoutAll = "st";

		/// <summary>
		/// The private constructor
		/// </summary>
		private Definition() {}

		#region functions

		/// <summary>
		/// The SELECT type of statement
		/// </summary>
		/// <param name="Code"></param>
		/// <returns></returns>
		public static string SPCode( EnumSelectSPCode Code ) {
			// Each listed case returns one constant; for example SelectExtendedHistory gives
			// defSelectHistoryExtended.
			switch ( Code ) {
				case EnumSelectSPCode.SelectID:
					return Definition.defSelectID;
				case EnumSelectSPCode.SelectWhere:
					return Definition.defSelectWhere;
				case EnumSelectSPCode.SelectStatus:
					return Definition.defSelectStatus;
				case EnumSelectSPCode.SelectExtended:
					return Definition.defSelectExtended;
				case EnumSelectSPCode.SelectHistory:
					return Definition.defSelectHistory;
				case EnumSelectSPCode.SelectExtendedHistory:
					return Definition.defSelectHistoryExtended;
				case EnumSelectSPCode.SelectBlanco:
					return Definition.defSelectBlanco;
				// A value with no case, such as an integer cast to the enum, yields an empty
				// string instead of an exception, so an empty result marks an unmapped code.
				default:
					return String.Empty;
			}
		}

		/// <summary>
		/// The action type of statement
		/// </summary>
		/// <param name="Code"></param>
		/// <returns></returns>
		public static string SPCode( EnumActionSPCode Code ) {
			// Same lookup as the select overload, but over the action codes, including the
			// checkout and checkin group.
			switch ( Code ) {
				case EnumActionSPCode.Checkin:
					return Definition.defCheckin;
				case EnumActionSPCode.CheckinAll:
					return Definition.defCheckinAll;
				case EnumActionSPCode.Checkout:
					return Definition.defCheckout;
				case EnumActionSPCode.CheckoutAll:
					return Definition.defCheckoutAll;
				case EnumActionSPCode.UndoCheckout:
					return Definition.defUndoCheckout;
				case EnumActionSPCode.UndoCheckoutAll:
					return Definition.defUndoCheckoutAll;
				case EnumActionSPCode.Insert:
					return Definition.defInsert;
				case EnumActionSPCode.Update:
					return Definition.defUpdate;
				case EnumActionSPCode.UpdateProperty:
					return Definition.defUpdateProperty;
				case EnumActionSPCode.Delete:
					return Definition.defDelete;
				case EnumActionSPCode.DeleteAll:
					return Definition.defDeleteAll;
				case EnumActionSPCode.UnDelete:
					return Definition.defUnDelete;
				case EnumActionSPCode.UnDeleteAll:
					return Definition.defUnDeleteAll;
				// As in the select overload, an unlisted action value returns an empty string
				// rather than throwing.
				default:
					return String.Empty;
			}
		}

		#endregion
	}
}
