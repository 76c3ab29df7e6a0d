using ZalneZa.Common;
using ZalneZa.Common.Service;

namespace EvroLix.ConvertorWizard
{
	/// <summary>
	/// The program's own context ("Application Studio Converter"): the repository configuration reads it to know the
	/// running program; it logs through the repository log.
	/// </summary>
	sealed class ConvertorApplicationContext : ZalneZa.Common.Application.ApplicationContext
	{
		public ConvertorApplicationContext()
			: base(Applications.Get(ApplicationRealm.ApplicationStudio, ApplicationType.Converter), new AlnoLix.Tools.Log.RepositoryLog(LogMode.Service))
		{
		}

		protected override string RegistryRootPath
		{
			get { return null; }
		}
	}
}
