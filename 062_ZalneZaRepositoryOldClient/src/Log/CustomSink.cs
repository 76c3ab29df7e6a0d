/*
 * Wraps a log sink class that is loaded at run time from an assembly file named in the
 * configuration, and forwards writes to it. Loading happens once, in the constructor. If loading
 * fails, the inner sink stays null and the forwarding writes return at once.
 */
using System;
using System.IO;
using System.Reflection;
using ZalneZa.Repository.OldClient;
using AlnoLix.LogAPI;

namespace ZalneZa.Repository.OldClient.Log {
	internal class CustomSink : ILogSink {
        protected ZalneZa.Repository.OldClient.Configuration.CustomSink config;
		protected ILogSink logSink;

		public CustomSink(ZalneZa.Repository.OldClient.Configuration.CustomSink customSinkConfig) {
			this.config = customSinkConfig;
			this.Initialize();
		}
		private void Initialize() {
			try {
				// A missing file or an empty class name leaves logSink null. If the class is not
				// found or does not implement ILogSink, creating or casting it throws, and the
				// empty catch absorbs that.
				if (File.Exists(config.AssemblyPath)) {
					Assembly assembly = Assembly.LoadFrom(config.AssemblyPath);
					if (config.AssemblyClassName.Length > 0) {
						Type typ = assembly.GetType(config.AssemblyClassName);
						logSink = (ILogSink)Activator.CreateInstance(typ);
					}
				}
            } catch (Exception) {
			}
		}
		
		public LogType LogType {
            get { return LogType.Custom; }
		}

		public void Write(ILogObject logObject) { 
            if (logSink == null || logObject == null) return;
			try {
				logSink.Write(logObject);
            } catch ( Exception ) {
			}
		}
		
		public void Write(ILogObject[] logObjects) {
			if (logSink == null || logObjects == null) return;
			try {
				logSink.Write(logObjects);
			} catch( Exception ) {
			}
		}

		public void Write(byte[] arrlogObjectStream) {
		}
	}
}
