/*
 * Flags enum whose options combine bitwise, for example Recursively | NoCheckin gives 9.
 */
using System;

namespace SolviTix.Repository.AdminTools.Jobs.DbaConfig {

    [Flags]
    public enum OperationType {
        None = 0,
        Recursively = 1,
        ForceCheckin = 2,
        SilentRecursiveCheckout = 4,
        NoCheckin = 8
    }
}
