/*
 * Applies a new farm id, identity mode, instance id and configuration service URL list in one
 * call.
 */
namespace ZalneZa.Common.Services {
    using System.Collections.Generic;

    public interface IServiceSettingsUpdater {
        void UpdateSettings(ObjectId farmId, IdentityMode identityMode, ObjectId instanceId, IEnumerable<string> configServiceUrls);
    }
}
