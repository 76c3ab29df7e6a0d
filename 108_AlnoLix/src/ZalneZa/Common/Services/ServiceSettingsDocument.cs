/*
 * Reads and writes a service's settings as an XML document rooted at ServiceConfiguration. The
 * Global section holds the farm id, the identity, and the configuration-service mode and URLs. The
 * Service section is handed to an optional IServiceSettingsListener. Load fills the properties
 * from a file, and Save rebuilds the whole document from them. Any failure in either method is
 * rethrown as a CommonException naming the file.
 */
namespace ZalneZa.Common.Services
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using ZalneZa.Common.Exceptions;
	using ZalneZa.Common.Log;
	using ZalneZa.Common.Xml;

	/// <summary>
	/// Management of service settings from XML configuration file.
	/// </summary>
	public class ServiceSettingsDocument : IServiceSettings
	{
		#region Constants

		/// <summary>
		/// Passed to XmlBuilder together with the root element name when saving; Load does not
		/// check it.
		/// </summary>
		public const int Version = 1;

		const string NodeServiceConfiguration = "ServiceConfiguration";
		const string NodeGlobal = "Global";
		const string NodeFarm = "Farm";
		const string NodeIdentity = "Identity";
		const string NodeIdentityMode = "Mode";
		const string NodeIdentityId = "Id";
		const string NodeConfigurationService = "ConfigurationService";
		const string NodeConfigurationMode = "Mode";
		const string NodeConfigurationUrl = "Url";
		const string NodeService = "Service";

		#endregion
		#region Constructors

		/// <summary>
		/// These defaults stay in effect for any setting that Load does not assign, for example
		/// when the Global section or its Identity child is absent.
		/// </summary>
		public ServiceSettingsDocument()
		{
			RunMode = ApplicationMode.Service;
			LogMode = LogMode.Service;
			ConfigMode = ConfigurationMode.Explicit;

			FarmId = ObjectId.Empty;
			InstanceId = ObjectId.Empty;
			IdentityMode = IdentityMode.Computer;
			ConfigMode = ConfigurationMode.Explicit;
			Urls = new List<string>();
		}

		#endregion
		#region Properties

		public ApplicationMode RunMode { get; set; }
		public LogMode LogMode { get; set; }
		public ConfigurationMode ConfigMode { get; set; }
		public ObjectId FarmId { get; set; }
		public IdentityMode IdentityMode { get; set; }
		public ObjectId InstanceId { get; set; }
		public List<string> Urls { get; set; }

		#endregion

		#region Public Methods

		public void Load(string filename, IServiceSettingsListener listener = null)
		{
			try
			{
				// Reads the whole file into memory and hands the text to XmlLoader. The root-name
				// check that follows ignores case.
				using (StreamReader sr = new StreamReader(filename))
				{
					XmlLoader loader = new XmlLoader(sr.ReadToEnd(), true);

					if (!string.Equals(loader.NodeName, NodeServiceConfiguration, StringComparison.OrdinalIgnoreCase))
						throw new CommonException(GetType(), ErrorCode.InvalidConfigurationFile, "Root element '{0}' is missing! (Not a BI.Farm configuration file?)", NodeServiceConfiguration);

					// Read global section

					if (loader.SelectElement(NodeGlobal))
					{
						// Farm

						loader.ReadElement<ObjectId>(NodeFarm, value => FarmId = value);

						// Identity

						if (loader.SelectElement(NodeIdentity))
						{
							loader.ReadAttribute<IdentityMode>("Mode", value => IdentityMode = value);		// optional
							loader.ReadAttribute<ObjectId>(NodeIdentityId, value => InstanceId = value);	// optional

							// Every successful SelectElement is matched by UnselectElement, so the
							// next lookup starts again from the parent element.
							loader.UnselectElement();
						}

						// Configuration service

						if (loader.SelectElement(NodeConfigurationService))
						{
							// Mode

							loader.ReadAttribute<ConfigurationMode>("Mode", value => ConfigMode = value);
							// Reads each child element of ConfigurationService as a string and
							// appends it to Urls without checking the child's name. Save writes
							// these values back as Url elements.
							loader.ForEachChildElement(() => loader.ReadElement<string>(value => Urls.Add(value)));

							loader.UnselectElement();
						}

						loader.UnselectElement();
					}

					// Read specific service section
					
					if (loader.SelectElement(NodeService))
					{
						// The listener reads from the loader while it is positioned on the Service
						// element. Without a listener, that section is skipped.
						if (listener != null)
							listener.Load(loader);

						loader.UnselectElement();
					}
				}

			}
			catch (Exception ex)
			{
				// Wraps every failure, including the root-element CommonException thrown above, as
				// InvalidConfigurationFile with the file name.
				throw new CommonException(GetType(), ErrorCode.InvalidConfigurationFile, ex, "Cannot read configuration file at '{0}'.", filename);
			}
		}

		public void Save(string filename, IServiceSettingsListener listener = null)
		{
			try
			{
				using (StreamWriter sw = new StreamWriter(filename))
				{
					// The root element carries Version. Child elements nest according to the
					// BeginElement/EndElement pairs below, which must stay balanced.
					XmlBuilder xml = new XmlBuilder(NodeServiceConfiguration, Version);

					// Global

					xml.BeginElement(NodeGlobal);
					{
						xml.AddElement<ObjectId>(NodeFarm, FarmId);
						xml.BeginElement(NodeIdentity);
						{
							xml.AddAttribute<IdentityMode>("Mode", IdentityMode);
							// Both Identity attributes are written even when they hold their
							// defaults, such as ObjectId.Empty.
							xml.AddAttribute<ObjectId>(NodeIdentityId, InstanceId);
						}
						xml.EndElement();

						// Configuration service

						xml.BeginElement(NodeConfigurationService);
						{
							// Mode

							xml.AddAttribute<ConfigurationMode>("Mode", ConfigMode);

							// Configuration service URLs

							foreach (string url in Urls)
								xml.AddElement<string>(NodeConfigurationUrl, url);
						}
						xml.EndElement();
					}
					xml.EndElement();

					// Service

					xml.BeginElement(NodeService);
					{
						// The Service element is always written, and it stays empty when there is
						// no listener.
						if (listener != null)
							listener.Save(xml);
					}
					xml.EndElement();

					// The text reaches the file only after the whole document has been built in
					// memory.
					sw.Write(xml.Result);
					sw.Flush();
				}
			}
			catch (Exception ex)
			{
				// Wraps any failure as CannotSaveConfiguration with the file name.
				throw new CommonException(GetType(), ErrorCode.CannotSaveConfiguration, ex, "Cannot save configuration to file '{0}'.", filename);
			}
		}

		#endregion
	}
}
