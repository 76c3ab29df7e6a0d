using System;
using ZalneZa.Common;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
namespace ZalneZa.Repository.Metadata.Objects {
    //-------------------------------------------------------------------------
    /// <summary>
    /// Class that contains the data of a object in a certain moment of the time.
    /// </summary>
    //-------------------------------------------------------------------------
    public class SsoManualUserHistory : HistoryBase
    {
        //-------------------------------------------------------------------------
        /// <summary>
        /// Initializes a new instance of the SsoManualUserHistory class.
        /// </summary>
        /// <param name="parent">The parent.</param>
        //-------------------------------------------------------------------------
        internal SsoManualUserHistory( DataObjectBase parent )
            : base( parent )
        {}
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets the name of the sso manual user.
        /// </summary>
        /// <value>
        /// The name of the sso manual user.
        /// </value>
        //-------------------------------------------------------------------------
        public string Name
        {
            get
            {
                // OnAccess runs before every read so the snapshot's data is in place before
                // RawData is read; keep it first in each getter.
                OnAccess();
                // Values are read with the live SsoManualUser property descriptors, so a history
                // entry shares its property layout with the current user object.
                return RawData.GetValue<string>( ObjectDescriptors.SsoManualUser.Properties.Name );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets the description of the sso manual user.
        /// </summary>
        /// <value>
        /// The description of the sso manual user.
        /// </value>
        //-------------------------------------------------------------------------
        public string Description
        {
            get
            {
                OnAccess();
                // Read-only snapshot of the description at the recorded moment; there is no
                // setter, and changing the live user does not change this value.
                return RawData.GetValue<string>( ObjectDescriptors.SsoManualUser.Properties.Description );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets the password of the sso manual user.
        /// </summary>
        /// <value>
        /// The password of the sso manual user.
        /// </value>
        //-------------------------------------------------------------------------
        public string Password
        {
            get
            {
                OnAccess();
                // Returns the password field exactly as stored in the historical row, with no
                // processing here.
                return RawData.GetValue<string>( ObjectDescriptors.SsoManualUser.Properties.Password );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets PasswordDate.
        /// </summary>
        /// <value>
        /// PasswordDate.
        /// </value>
        //-------------------------------------------------------------------------
        public DateTime PasswordDate
        {
            get
            {
                OnAccess();
                // Read as a non-nullable DateTime, so the getter returns a DateTime value and
                // never null.
                return RawData.GetValue<DateTime>( ObjectDescriptors.SsoManualUser.Properties.PasswordDate );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets ForcePasswordChange.
        /// </summary>
        /// <value>
        /// ForcePasswordChange.
        /// </value>
        //-------------------------------------------------------------------------
        public bool ForcePasswordChange
        {
            get
            {
                OnAccess();
                // Historical state of the forced-change flag; read as bool, so the getter always
                // returns true or false.
                return RawData.GetValue<bool>( ObjectDescriptors.SsoManualUser.Properties.ForcePasswordChange );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets PasswordLifetimeCheckDisabled.
        /// </summary>
        /// <value>
        /// PasswordLifetimeCheckDisabled.
        /// </value>
        //-------------------------------------------------------------------------
        public bool PasswordLifetimeCheckDisabled
        {
            get
            {
                OnAccess();
                // Historical state of the lifetime-check flag as stored when the snapshot was
                // taken.
                return RawData.GetValue<bool>( ObjectDescriptors.SsoManualUser.Properties.PasswordLifetimeCheckDisabled );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets AccountDisabled.
        /// </summary>
        /// <value>
        /// AccountDisabled.
        /// </value>
        //-------------------------------------------------------------------------
        public bool AccountDisabled
        {
            get
            {
                OnAccess();
                // Shows whether the account was disabled at that moment, not whether it is
                // disabled now.
                return RawData.GetValue<bool>( ObjectDescriptors.SsoManualUser.Properties.AccountDisabled );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets BadLoginCount.
        /// </summary>
        /// <value>
        /// BadLoginCount.
        /// </value>
        //-------------------------------------------------------------------------
        public int BadLoginCount
        {
            get
            {
                OnAccess();
                // Count of failed logins as recorded in the snapshot; read as int, so the getter
                // returns a number and never null.
                return RawData.GetValue<int>( ObjectDescriptors.SsoManualUser.Properties.BadLoginCount );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets Culture.
        /// </summary>
        /// <value>
        /// Culture.
        /// </value>
        //-------------------------------------------------------------------------
        public string Culture
        {
            get
            {
                OnAccess();
                // Culture is kept as a plain string and is not parsed or checked here.
                return RawData.GetValue<string>( ObjectDescriptors.SsoManualUser.Properties.Culture );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets Validity.
        /// </summary>
        /// <value>
        /// Validity.
        /// </value>
        //-------------------------------------------------------------------------
        public string Validity
        {
            get
            {
                OnAccess();
                // Validity is returned as the raw stored string; no date or range parsing happens
                // in this getter.
                return RawData.GetValue<string>( ObjectDescriptors.SsoManualUser.Properties.Validity );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets UserSecurity.
        /// </summary>
        /// <value>
        /// UserSecurity.
        /// </value>
        //-------------------------------------------------------------------------
        public string UserSecurity
        {
            get
            {
                OnAccess();
                // Returned as the stored string; the getter does not interpret it.
                return RawData.GetValue<string>( ObjectDescriptors.SsoManualUser.Properties.UserSecurity );
            }
        }
        //-------------------------------------------------------------------------
        /// <summary>
        /// Gets PasswordHistory.
        /// </summary>
        /// <value>
        /// PasswordHistory.
        /// </value>
        //-------------------------------------------------------------------------
        public string PasswordHistory
        {
            get
            {
                OnAccess();
                // Earlier passwords are returned as one stored string, as recorded, without
                // splitting.
                return RawData.GetValue<string>( ObjectDescriptors.SsoManualUser.Properties.PasswordHistory );
            }
        }
    }
}
