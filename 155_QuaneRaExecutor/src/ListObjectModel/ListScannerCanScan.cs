/*
 * Callback judging a System.Type, returning a bool for each type.
 */
using System;


namespace QuaneRa.Executor.ListObjectModel
{
    public delegate bool ListScannerCanScan(Type type);
}
