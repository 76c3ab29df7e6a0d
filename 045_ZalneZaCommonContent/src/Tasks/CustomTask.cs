/*
 * Keeps a task's type-specific definition as a raw XML fragment, captured when loading and written
 * back as is when saving.
 */
using ZalneZa.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;

namespace ZalneZa.Common.Content.Tasks
{
	public sealed class CustomTask : ConfigurationTask
	{
		private string _definition;

		public CustomTask(ConfigurationTaskType type, ConfigurationTaskKind kind, string definition)
			: base(type, kind, definition)
		{
		}

		internal CustomTask(ConfigurationTaskType type)
			: base(type)
		{

		}
		
		protected override void LoadDefinition(XmlLoader loader)
		{
			// The base constructor calls this for a non-empty definition string, before this
			// class's constructor body runs.
			loader.GetXmlFragment(out _definition);
		}

		protected override void SaveDefinition(XmlBuilder builder)
		{
			builder.AddXmlFragment(_definition);
		}
	}
}
