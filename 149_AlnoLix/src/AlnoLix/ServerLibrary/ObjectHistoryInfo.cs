/*
 * Plain mutable data holder for IObjectHistoryInfo; every property is an auto-property with no
 * validation or derived value.
 */
using System;

using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerLibrary
{
    public class ObjectHistoryInfo : IObjectHistoryInfo
    {
        public Guid Id { get; set; }
        public string Name { get; set; }
        public bool Enabled { get; set; }
        public int CountAll { get; set; }
        public int CountDate { get; set; }
        public string TableName { get; set; }
    }
}
