/*
 * Describes one instance of a service: its numeric identity within its parent ServiceInstances
 * collection, its id, its farm, and the application type it takes from that parent.
 * GetExecutionInfo turns this into a ProcessStartInfo for the type's executable. Load and Save
 * read and write an Instance element, with virtual hooks through which subclasses such as
 * OlapServiceInstance add their own elements. The Parent link must be set for Type and
 * GetExecutionInfo to return anything.
 */
namespace ZalneZa.Common.Services
{
    using System;
    using System.Diagnostics;
    using ZalneZa.Common.Exceptions;
    using ZalneZa.Common.Xml;
    using System.Linq;

    public class ServiceInstance : IServiceInstance
    {
        private const String NodeInstance = "Instance";
        private const String AttributeIdentity = "Identity";
        private const String NodeFarm = "Farm";
        private const String NodeInstanceId = "InstanceId";

        public ServiceInstance(Int32 identity)
        {
            Identity = identity;
        }

        public Int32 Identity { get; private set; }

        public IFarm Farm { get; set; }

        public ObjectId Id { get; set; }

        public ApplicationDescriptor Type
        {
            get
            {
                if (Parent == null)
                {
                    return null;
                }
                return Parent.Type;
            }
        }

        public ProcessStartInfo GetExecutionInfo()
        {
            // Defaults are console run mode, logging to both service and console, and an explicit
            // --identity argument.
            return GetExecutionInfo(ApplicationMode.Console, LogMode.Service | LogMode.Console, true);
        }

        public ProcessStartInfo GetExecutionInfo(ApplicationMode runMode, LogMode logMode, Boolean explicitIdentity)
        {
            // With no parent, no type or no process names the result is null rather than an
            // incomplete start info.
            if (Parent == null || Parent.Type == null)
            {
                return null;
            }
            if (!Parent.Type.ProcessNames.Any())
            {
                return null;
            }

            var info = new ProcessStartInfo();
            if (explicitIdentity)
            {
                // For example, Console mode, both log modes and identity 3 give
                // "--run-mode=Console --log-mode=Console,Service --identity=3".
                info.Arguments = String.Format("--{0}={1} --{2}={3} --{4}={5}", "run-mode", runMode, "log-mode", GetConsoleLogArgument(logMode), "identity", Identity);
            }
            else
            {
                info.Arguments = String.Format("--{0}={1} --{2}={3}", "run-mode", runMode, "log-mode", GetConsoleLogArgument(logMode));
            }
            info.FileName = String.Format(@"{0}\{1}.exe", Parent.LocationPath, Parent.Type.ProcessNames.First());
            // When there are two or more process names and no file exists for the first, the
            // second name is used without checking that it exists.
            if (Parent.Type.ProcessNames.Count() > 1 && !System.IO.File.Exists(info.FileName))
            {
                info.FileName = String.Format(@"{0}\{1}.exe", Parent.LocationPath, Parent.Type.ProcessNames.ElementAt(1));
            }
            info.WorkingDirectory = Parent.LocationPath;
            return info;
        }

        private static String GetConsoleLogArgument(LogMode logMode)
        {
            // Exactly the combination of Service and Console is written as "Console,Service". Any
            // other value uses the enum's own text.
            if (logMode == (LogMode.Service | LogMode.Console))
            {
                return String.Format("{0},{1}", LogMode.Console, LogMode.Service);
            }
            return logMode.ToString();
        }

        internal ServiceInstances Parent { get; set; }

        internal void Validate()
        {
            if (Farm == null)
            {
                throw new FrameworkConfigurationException(GetType(), "Service configuration is not valid. No farm specified.");
            }
            if (Id == null)
            {
                throw new FrameworkConfigurationException(GetType(), "Service configuration is not valid. Invalid instance ID.");
            }
        }

        internal void Load(XmlLoader loader, Farms farms, String configFile)
        {
            if (!loader.IsAtNode(NodeInstance))
            {
                throw new FrameworkConfigurationException(GetType(), "Service configuration file '{0}' has wrong format.", configFile);
            }

            loader.ReadAttribute(AttributeIdentity, (Int32 value) => Identity = value);

            ObjectId id;
            loader.ReadElement(NodeFarm, out id);
            loader.ReadElement(NodeInstanceId, (ObjectId value) => Id = value);

            // The farm is looked up by the id read from the Farm element.
            Farm = farms[id];
            // If no farm matches and both ids are Empty, the instance is attached to the only
            // farm, provided exactly one is configured.
            if (Farm == null && id == ObjectId.Empty && Id == ObjectId.Empty && farms.Count == 1)
            {
                Farm = farms.First();
            }

            // Runs last, so subclass elements are read after InstanceId.
            LoadAdditional(loader);
        }

        internal void Save(XmlBuilder builder)
        {
            builder.BeginElement(NodeInstance);
            builder.AddAttribute(AttributeIdentity, Identity);
            // Dereferences Farm, so the instance must have a farm, as Validate requires.
            builder.AddElement(NodeFarm, Farm.Id);
            builder.AddElement(NodeInstanceId, Id);
            SaveAdditional(builder);
            builder.EndElement();
        }

        /// <summary>
        /// Override hooks. Load and Save call them inside the Instance element, after the base
        /// elements.
        /// </summary>
        protected virtual void LoadAdditional(XmlLoader loader)
        {
        }

        protected virtual void SaveAdditional(XmlBuilder builder)
        {
        }
    }

    /// <summary>
    /// Adds a temporary folder and two certificate paths, stored as extra child elements of
    /// Instance.
    /// </summary>
    public class OlapServiceInstance : ServiceInstance
    {
        private const String NodeTemporaryFolder = "LocalTemporaryFolder";
        private const String NodeRootCertificate = "RootCertificatePath";
        private const String NodeServerCertificate = "ServerCertificatePath";

        public OlapServiceInstance(Int32 identity) : base(identity)
        {
        }

        public String LocalTemporaryFolder { get; set; }

        public String RootCertificatePath { get; set; }

        /// <summary>
        /// The path to server certificate that is distribruted across OLAP machines.
        /// </summary>
        public String ServerCertificatePath { get; set; }

        protected override void LoadAdditional(Xml.XmlLoader loader)
        {
            // Read in the same order that SaveAdditional writes them.
            loader.ReadElement(NodeTemporaryFolder, (String value) => LocalTemporaryFolder = value);
            loader.ReadElement(NodeRootCertificate, (String value) => RootCertificatePath = value);
            loader.ReadElement(NodeServerCertificate, (String value) => ServerCertificatePath = value);
        }

        protected override void SaveAdditional(Xml.XmlBuilder builder)
        {
            builder.AddElement(NodeTemporaryFolder, LocalTemporaryFolder);
            builder.AddElement(NodeRootCertificate, RootCertificatePath);
            builder.AddElement(NodeServerCertificate, ServerCertificatePath);
        }
    }
}
