namespace ZalneZa.Repository.Core
{
    /// <summary>
    /// The method name suffix to use within the generated stored procedure name.
    /// Do not change any value as the name is defined by the stored procedures.
    /// </summary>
    internal enum ActionSpCode
    {
        /// <summary>
        /// Checkout selected as stored procedure name.
        /// </summary>
        Checkout = 1,

        /// <summary>
        /// CheckoutAll selected as stored procedure name.
        /// </summary>
        CheckoutAll = 2,

        /// <summary>
        /// Checkin selected as stored procedure name.
        /// </summary>
        Checkin = 3,

        /// <summary>
        /// CheckinAll selected as stored procedure name.
        /// </summary>
        CheckinAll = 4,

        /// <summary>
        /// UndoCheckout selected as stored procedure name.
        /// </summary>
        UndoCheckout = 5,

        /// <summary>
        /// UndoCheckoutAll selected as stored procedure name.
        /// </summary>
        UndoCheckoutAll = 6,

        /// <summary>
        /// Insert selected as stored procedure name.
        /// </summary>
        Insert = 7,

        /// <summary>
        /// Update selected as stored procedure name.
        /// </summary>
        Update = 8,

        /// <summary>
        /// UpdateProperty selected as stored procedure name.
        /// </summary>
        UpdateProperty = 9,

        /// <summary>
        /// Delete selected as stored procedure name.
        /// </summary>
        Delete = 10,

        /// <summary>
        /// DeleteAll selected as stored procedure name.
        /// </summary>
        DeleteAll = 11,

        /// <summary>
        /// UnDelete selected as stored procedure name.
        /// </summary>
        UnDelete = 12,

        /// <summary>
        /// UnDeleteAll selected as stored procedure name.
        /// </summary>
        UnDeleteAll = 13
    }
}
