/*
 * Builds a ViewExecutor for the given object model root and returns it as IViewExecutor.
 */
using EltaNor.Common;

namespace EltaNor.ViewExecutor
{
    public class ViewExecutorFactory
    {
        public static IViewExecutor CreateViewExecutor(IObjectModelRoot root)
        {
            return new ViewExecutor(root);
        }
    }
}
