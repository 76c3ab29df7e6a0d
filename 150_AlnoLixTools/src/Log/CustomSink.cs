/*
 * Forwards log writes to a sink class loaded at run time from an assembly file named in the
 * configuration. The constructor loads the assembly and creates that class once. If the file is
 * missing, the class name is empty or loading fails, no inner sink exists and each write does
 * nothing. Exceptions from the inner sink are swallowed.
 */
using System;
using System.IO;
using System.Net.Sockets;
using Microsoft.Win32;
using AlnoLix.LogAPI;
using QuateTo.Tools;
using AlnoLix.Tools.Log;
using AlnoLix.Tools.Configuration;

namespace AlnoLix.Tools.Log
{
	internal class CustomSink : ILogSink 
	{
		#region Data Fields
		protected AlnoLix.Tools.Configuration.CustomSink config;

		protected ILogSink logSink;
		#endregion

		#region Constructor
		public CustomSink(AlnoLix.Tools.Configuration.CustomSink customSinkConfig) : base()
		{
			config = customSinkConfig;
			Initialize();

		}

		private void Initialize()
		{
			try
			{
				if(System.IO.File.Exists(config.AssemblyPath))
				{
					System.Reflection.Assembly assemblyCustom = System.Reflection.Assembly.LoadFrom(config.AssemblyPath);
					if(config.AssemblyClassName.Length > 0)
					{
						Type assemblyClass = assemblyCustom.GetType(config.AssemblyClassName);
						// The configured class must implement ILogSink and have a public
						// parameterless constructor; otherwise this throws and the catch below
						// leaves logSink null.
						logSink = (ILogSink) Activator.CreateInstance(assemblyClass);

					}
				}
			}
			catch(Exception)
			{
				//nicht vorhanden
			}
		}
		#endregion

		#region Methoden - Public

		/// <summary>Gets the log type of this instance</summary>
		public LogType LogType
		{
			get { return LogType.Custom; }
		}
		public void Write(ILogObject logObject)
		{
			try
			{
				if(logSink != null && logObject != null)
				{
					logSink.Write(logObject);
				}
			}
			catch(Exception)
			{
			}
		}
		public void Write(ILogObject[] logObjects)
		{
			try
			{
				if(logSink != null && logObjects != null)
				{
					logSink.Write(logObjects);
				} 
			}
			catch(Exception)
			{
			}
		}

		/// <summary>
		/// Raw byte streams are not forwarded to the inner sink.
		/// </summary>
		public void Write(byte[] arrlogObjectStream)
		{
		}
		#endregion
	}
}
