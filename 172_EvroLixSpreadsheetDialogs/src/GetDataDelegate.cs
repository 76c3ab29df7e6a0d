/*
 * Handler signature for data requests, taking a sender and GetDataEventArgs.
 */
using EvroLix.ObjectModel;
using EltaNor.CommonObjectModel;
using EltaNor.DatabaseObjectModel;
using EltaNor.OlapObjectModel;
using EvroLix.SpreadsheetDialogs.Resources;

namespace EvroLix.SpreadsheetDialogs
{
    public delegate void GetDataDelegate(object sender, GetDataEventArgs e);
}
