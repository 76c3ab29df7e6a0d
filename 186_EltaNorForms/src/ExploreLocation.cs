/*
 * Lists locations to explore; Unknown is -1, and the remaining members follow from GlobalFolder as
 * 0 through MyNetwork as 5.
 */
using EltaNor.ObjectProperties;
using AlnoLix.Tools;
using EltaNor.Common;
using System.Windows.Forms;
using AlnoLix.ObjectModel;
using Torvodex.Olap.ObjectModel;
using AlnoLix.Tree;
using QuaneRaControls;
using System.Diagnostics.CodeAnalysis;
using System.Security;
using EltaNor.ObjectModel;
using EltaNor.OlapObjectModel;

namespace EltaNor.Forms
{
	public enum ExploreLocation
	{
		Unknown = -1,

		GlobalFolder,

		LocalFolder,

		TemplatesFolder,

		MyComputer,

		MyDocuments,

		MyNetwork
	}
}
