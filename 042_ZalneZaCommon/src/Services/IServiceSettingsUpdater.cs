/*
 * Exposes a single parameterless Save operation for service settings.
 */
using System.ServiceModel;

namespace ZalneZa.Common.Services
{
  public interface IServiceSettingsUpdater
  {
    void Save();
  }
}
