/*
 * One recorded version of an object: number, time, user, action, comment, and Rollback.
 */
using System;

namespace AlnoLix.ObjectModel
{
    public interface IHistory
    {
        int Version { get; }
        DateTime Time { get; }
        string User { get; }
        HistoryActionType Action { get; }
        string Comment { get; }
        bool Rollback();
    }
}
