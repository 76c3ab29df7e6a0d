namespace ZalneZa.Repository.Metadata.Audit
{
    /// <summary>
    /// Available custom columns in the audit table available in future releases.
    /// </summary>
    public enum AuditCustomColumn
    {
        /// <summary>
        /// Custom string column for flyway version update script filenames.
        /// </summary>
        Cust1S72,
        
        /// <summary>
        /// Custom string column for flyway version numbers.
        /// </summary>
        Cust2S72,
        
        /// <summary>
        /// Custom string column for flyway versions descriptions.
        /// </summary>
        Cust3S72,

        /// <summary>
        /// Custom string column for resource scopes.
        /// </summary>
        Cust1S200,
        
        /// <summary>
        /// Custom string column for resource keys.
        /// </summary>
        Cust2S200,
        
        /// <summary>
        /// Custom string column for resource tags.
        /// </summary>
        Cust3S200,

        /// <summary>
        /// Custom string column for application URLs.
        /// </summary>
        Cust1S500,
        
        /// <summary>
        /// Custom string column for application startup parameters (SerializedData).
        /// </summary>
        Cust2S500,
        
        /// <summary>
        /// Custom string column used for flyway version update script checksums.
        /// </summary>
        Cust3S500,

        /// <summary>
        /// Custom string column for resource scopes for revision 2 or higher.
        /// </summary>
        Cust1S2000,
        
        /// <summary>
        /// Custom string column for resource keys for revision 2 or higher.
        /// </summary>
        Cust2S2000,
        
        /// <summary>
        /// Custom string column for resource tags for revision 2 or higher.
        /// </summary>
        Cust3S2000,

        /// <summary>
        /// Custom text column for resource values.
        /// </summary>
        CustText1,
        
        /// <summary>
        /// Custom text column for resource translation profiles.
        /// </summary>
        CustText2
    }
}
