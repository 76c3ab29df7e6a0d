using System;
using AlnoLix.ObjectModel;

namespace EltaNor.Common
{
    /// <summary>
    /// The root of the object model: the application's info, log, message stack, formula services,
    /// version service and the registered common object stores. The application's context derives
    /// from it, calls Initialize once and answers GetService.
    /// </summary>
    public abstract class ObjectModelRoot : IObjectModelRoot
    {
        protected ObjectModelRoot()
        {
        }

        public ICommonObjectStores CommonObjectStores { get; private set; }

        public IApplicationInfo ApplicationInfo { get; private set; }

        public IApplicationLog ApplicationLog { get; private set; }

        public IMessageStack MessageStack { get; private set; }

        public IFormulaEvaluator FormulaEvaluator { get; private set; }

        public IFormulaParser FormulaParser { get; private set; }

        public IVersionService VersionService { get; private set; }

        public abstract object GetService(Type serviceType);

        object IReportingServiceProvider.GetService(Type serviceType, Guid relatedObject)
        {
            return GetService(serviceType);
        }

        /// <summary>
        /// A null parser leaves the formulas as they are written. The stores are read from the
        /// repository configuration last, as they log through this root.
        /// </summary>
        protected void Initialize(ApplicationType type, IFormulaParser parser, IFormulaEvaluator evaluator, IVersionService versions)
        {
            ApplicationInfo = new ApplicationInfo(type);
            ApplicationLog = new ApplicationLog(LogLevel.Information);
            MessageStack = new MessageStack(this);
            FormulaParser = parser ?? new DefaultFormulaParser();
            FormulaEvaluator = evaluator;
            VersionService = versions;
            CommonObjectStores = new CommonObjectStoresEx(this);
        }

        protected bool SetSubSystemCallback(IProject project, SubSystemType type, ISubSystemCallback callback)
        {
            SubSystems subSystems = project.SubSystems as SubSystems;
            return subSystems != null && subSystems.SetSubSystemCallback(type, callback);
        }
    }
}
