using EltaNor.Controls.Resources;
using Torvodex.Olap.ObjectModel;
using QuaneRaControls;
using QuaneRa.Executor.ListObjectModel;

namespace EltaNor.Controls.DesignerCommon
{
	partial class DataspaceControl
	{
	}
}
