using System;
using System.IO;
using System.Text;
using System.Threading;

using ZalneZa.Common.Xml;

namespace ZalneZa.Repository.OldClient.Configuration
{
	internal abstract class FileConfiguration : Configuration
	{
		private const int FileVersion = 3;

		protected FileConfiguration(ClientConfiguration parent, ConfigurationScope type, string name, string path) :
			base(parent, type, name, path)
		{
		}

		public override string FullSourcePath
		{
			get { return Source + Path.DirectorySeparatorChar + ClientConfiguration.ConfigurationFileName; }
		}

		/// <summary>
		/// True only when the configuration file exists and can be opened for read and write with
		/// no sharing; a missing file or any open failure gives false.
		/// </summary>
		public override bool HasAdministrationAccess
		{
			get
			{
				try
				{
					if (File.Exists(FullSourcePath))
					using (FileStream stream = File.Open(
						FullSourcePath, FileMode.Open, FileAccess.ReadWrite, FileShare.None))
					{
						stream.Close();
						return true;
					}
				}
				catch
				{
					// no access, fall through and return false.
				}

				return false;
			}
		}

		protected override void SaveInternal()
		{
			// Up to 10 attempts, 200 ms apart, so about 2 seconds of waiting before the last error
			// is rethrown.
			int retryCount = 10;

			while (retryCount > 0)
			{
				try
				{
					DoSave();
				}
				catch (Exception)
				{
					retryCount--;
					Thread.Sleep(200);
					if (retryCount == 0) throw;
					else continue;
				}

				// Reached only after a successful save.
				break;
			}
		}

		/// <summary>
		/// Creates the folder and a default file when missing. If that creation fails, or the
		/// process is not interactive, it falls back to in-memory defaults without reading a file.
		/// </summary>
		protected override void LoadInternal()
		{
			bool fullConfig = false;
			bool createConfigException = false;

			try
			{
				if (!Directory.Exists(Source))
				{
					try
					{
						Directory.CreateDirectory(Source);
					}
					catch (Exception)
					{
						createConfigException = true;
						throw;
					}
				}

				if (!File.Exists(FullSourcePath))
				{
					try
					{
						CreateDefaultConfiguration();
						SaveInternal();
						
						fullConfig = true;
					}
					catch (Exception)
					{
						createConfigException = true;
						throw;
					}
				}
				else
					fullConfig = true;
			}
			catch (Exception)
			{
				// An existing file or a freshly written default is never masked by defaults here.
				if (fullConfig) throw;
				else if (!Environment.UserInteractive || createConfigException)
				{
					CreateDefaultConfiguration();
					return;
				}
				else throw;
			}
			
			// Elements are read in the same order DoSave writes them.
			XmlLoader loader;
			using (StreamReader reader = new StreamReader(FullSourcePath))
				loader = new XmlLoader(reader.ReadToEnd());

			// read settings
			loader.ReadElement<string>("Name", delegate(string value) { Name = value; });
			loader.ReadElement<string>("Description", delegate(string value) { Description = value; });

			_registrations = new RepositoryRegistrations(this);
			_registrations.Load(loader);

			Log = new Log();
			Log.Load(loader);

			Links = new Links(this);
			Links.Load(loader);

			LogService = new LogService();
			LogService.Load(loader);
		}

		private void DoSave()
		{
			// The version is written both to the root and as an element; bump FileVersion when the
			// layout changes.
			XmlBuilder builder = new XmlBuilder("Configuration", FileVersion);
			builder.AddElement<int>("Version", FileVersion);
			builder.AddElement<string>("Name", Name);
			builder.AddElement<string>("Description", Description);
			builder.AddElement<string>("Path", Source);
			if (_registrations != null)
				_registrations.Save(builder);
			if (Log != null)
				Log.Save(builder);
			if (Links != null)
				Links.Save(builder);
			if (LogService != null)
				LogService.Save(builder);

			// Overwrites the whole file as UTF-8; sections left null are simply omitted.
			using (StreamWriter writer = new StreamWriter(FullSourcePath, false, Encoding.UTF8))
				writer.Write(builder.Result);
		}
	}
}
