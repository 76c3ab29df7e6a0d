/*
 * Carries the view, cube, Excel color callback, MDX statement and Excel report that an ad hoc
 * view's property group needs.
 */
namespace EltaNor.ObjectProperties
{
	public class AdhocPropertiesObjects
	{
		public EltaNor.ViewExecutor.ViewObjectModel.View View;
		public Torvodex.Olap.ObjectModel.ICube Cube;
		public GetExcelColorsDelegate GetExcelColors;
		public string MDXStatement;
        public EltaNor.ObjectModel.IExcelReport Report;
	}
}
