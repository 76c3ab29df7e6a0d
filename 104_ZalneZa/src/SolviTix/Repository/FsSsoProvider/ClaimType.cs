/*
 * Lists seven internal claim kinds; with no explicit values, they number from zero (Environment)
 * to six (CommonName).
 */
namespace SolviTix.Repository.FsSsoProvider {
    using System;
    internal enum ClaimType {
        Environment,
        Tenant,
        Customer,
        AccountingEntity,
        SecurityRole,
        Identity,
        CommonName,
    }
}
