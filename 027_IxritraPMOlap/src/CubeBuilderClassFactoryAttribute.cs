using System;

namespace Ixritra.PM.Olap
{
	/// <summary>
	/// Base attribute class that can be inherited to create
	/// CubeBuilder Class Factories
	/// </summary>
    /// <remarks>
    /// Class factories create objects that are specific to a database
    /// </remarks>
	[AttributeUsage(AttributeTargets.Assembly)]
	public abstract class CubeBuilderClassFactoryAttribute : Attribute
	{
        /// <summary>
        /// CreateICubeDefStorage
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public abstract ICubeDefStorage CreateICubeDefStorage(params object[] list);

        /// <summary>
        /// CreateIOlapAdminTools
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public abstract IOlapAdminTools CreateIOlapAdminTools(params object[] list);

        /// <summary>
        /// CreateIStructureSync
        /// </summary>
        /// <param name="list"></param>
        /// <returns></returns>
        public abstract IStructureSync CreateIStructureSync(params object[] list);
    }
}
