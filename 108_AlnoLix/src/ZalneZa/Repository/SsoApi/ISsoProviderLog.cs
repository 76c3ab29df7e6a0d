/*
 * Set on providers through the Logger property. Critical and error entries take an exception or a
 * message; warning, info and debug take only a message. Every entry takes an int id.
 */
using System;

namespace ZalneZa.Repository.SsoApi {
    public interface ISsoProviderLog {

        void LogCritical(int id, Exception e);
        void LogError(int id, Exception e);

        void LogCritical(int id, string message);
        void LogError(int id, string message);
        void LogWarning(int id, string message);
        void LogInfo(int id, string message);
        void LogDebug(int id, string message);
    }
}
