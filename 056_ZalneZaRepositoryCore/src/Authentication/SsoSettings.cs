/*
 * Loads the SSO policy settings row from the repository into read-only typed properties, which
 * SsoSecurityValidator accepts in its constructor. Get selects all SsoSetting rows and uses the
 * first. When none exist, it builds a default record, inserts it into the database and loads that
 * record instead. Load reads each value from the row by the SsoSetting descriptor's property
 * index, converting flags with DataConversion.ToBoolean and numbers with Convert.ToInt32.
 */
using System;
using System.Collections;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Common.Validation;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Security;
using ZalneZa.Repository.Common;

namespace ZalneZa.Repository.Core.Authentication
{
    internal sealed class SsoSettings
    {
        /// <summary>
        /// Timeout used for newly created settings, both in the returned record and in the inserted
        /// database row.
        /// </summary>
        private const int DefaultTicketTimeout = 1440;

        private ArrayList _data;
        private SsoSettings(ArrayList data)
        {
            _data = data;
            Load(data);
        }
        public ObjectId Id { get; private set; }
        public ObjectId SsoId { get; private set; }
        public string Name { get; private set; }
        public string Description { get; private set; }
        public int TicketTimeout { get; private set; }
        public int PasswordMinimumLength { get; private set; }
        public int PasswordMaximumLength { get; private set; }
        public int PasswordLifeTime { get; private set; }
        public int PasswordMaximumHistorySize { get; private set; }
        public int MaximumBadLogins { get; private set; }
        public int MaximumRepeatedCharacters { get; private set; }
        public bool PasswordCaseSensitive { get; private set; }
        public bool UseLowerChar { get; private set; }
        public bool UserUpperCharacter { get; private set; }
        public bool UseNumberCharacter { get; private set; }
        public bool UseSpecialCharacter { get; private set; }
        public bool AllowNameAsPassword { get; private set; }
        public bool DisablePasswordPolicy { get; private set; }

        public static SsoSettings Get(RepositoryBase ssoRepository, Contracts.DataContracts.UserDescriptor user)
        {
            ArgumentValidator.IsNotNull("ssoRepository", ssoRepository);
            
            var result =
                ssoRepository.SelectObjects(
                    ObjectDescriptors.SsoSetting,
                    new SelectionSettings(),
                    DataLoadingType.Full,
                    DataReturnType.Data);
            // When several rows exist only the first is used; a null or empty result falls through
            // to creating defaults.
            if (result != null && result.Count > 0)
            {
                return new SsoSettings(result[0]);
            }

            // Creating defaults writes to the database, so each call that finds no row inserts a
            // new settings record.
            return new SsoSettings(GetInnitialSsoSettings(ssoRepository));
        }
        private void Load(ArrayList data)
        {
            Id = DataConversion.ToObjectId(data[ObjectProperties.IdProperty.Index]);
            Name = (string)data[ObjectDescriptors.SsoSetting.Properties.Name.Index];
            // A database null description becomes null, while the name is cast directly and must
            // already be a string.
            if (!(data[ObjectDescriptors.SsoSetting.Properties.Description.Index] is DBNull))
            {
                Description = (string)data[ObjectDescriptors.SsoSetting.Properties.Description.Index];
            }
            else
            {
                Description = null;
            }

            SsoId = DataConversion.ToObjectId(data[ObjectDescriptors.SsoSetting.Properties.SSOGuid.Index]);
            // Convert.ToInt32 accepts both selected database values and the plain ints the default
            // record stores.
            TicketTimeout = Convert.ToInt32(data[ObjectDescriptors.SsoSetting.Properties.TicketTimeout.Index]);
            PasswordMinimumLength = Convert.ToInt32(
                data[ObjectDescriptors.SsoSetting.Properties.PasswordMinimumLength.Index]);
            PasswordMaximumLength = Convert.ToInt32(
                data[ObjectDescriptors.SsoSetting.Properties.PasswordMaximumLength.Index]);
            PasswordLifeTime = Convert.ToInt32(data[ObjectDescriptors.SsoSetting.Properties.PasswordLifeTime.Index]);
            PasswordMaximumHistorySize = Convert.ToInt32(
                data[ObjectDescriptors.SsoSetting.Properties.PasswordMaximumHistorySize.Index]);
            MaximumBadLogins = Convert.ToInt32(data[ObjectDescriptors.SsoSetting.Properties.MaximumBadLogins.Index]);
            MaximumRepeatedCharacters = Convert.ToInt32(
                data[ObjectDescriptors.SsoSetting.Properties.MaximumRepeatedChars.Index]);
            PasswordCaseSensitive = DataConversion.ToBoolean(
                data[ObjectDescriptors.SsoSetting.Properties.PasswordCaseSensitive.Index]);
            UseLowerChar = DataConversion.ToBoolean(data[ObjectDescriptors.SsoSetting.Properties.UseLowerChar.Index]);
            UserUpperCharacter = DataConversion.ToBoolean(
                data[ObjectDescriptors.SsoSetting.Properties.UserUpperChar.Index]);
            UseNumberCharacter = DataConversion.ToBoolean(
                data[ObjectDescriptors.SsoSetting.Properties.UseNumberChar.Index]);
            UseSpecialCharacter = DataConversion.ToBoolean(
                data[ObjectDescriptors.SsoSetting.Properties.UseSpecialChar.Index]);
            AllowNameAsPassword = DataConversion.ToBoolean(
                data[ObjectDescriptors.SsoSetting.Properties.AllowNameAsPassword.Index]);
            DisablePasswordPolicy = DataConversion.ToBoolean(
                data[ObjectDescriptors.SsoSetting.Properties.DisablePasswordPolicy.Index]);
        }
        
        private static ArrayList GetInnitialSsoSettings(RepositoryBase repository)
        {
            // Two separate new ids: one becomes the row ID and the other the SSOGuid value.
            string ssoId = ObjectId.NewId().ToString();
            // E.g. machine 'HOST1' with database 'Sso' gives the name 'HOST1:Sso'.
            string name = Environment.MachineName + ":" + repository.SsoConnector.DbName;
            string ssoGuid = ObjectId.NewId().ToString();

            // The descriptor's initial record is filled in so Load can read it exactly like a
            // selected row.
            ArrayList retVal = Objects.ObjectType.GetInitialRecord(ObjectDescriptors.SsoSetting);
            retVal[ObjectProperties.IdProperty.Index] = ssoId;
            retVal[ObjectDescriptors.SsoSetting.Properties.SSOGuid.Index] = ssoGuid;
            retVal[ObjectDescriptors.SsoSetting.Properties.Name.Index] = name;
            // default settings
            retVal[ObjectDescriptors.SsoSetting.Properties.TicketTimeout.Index] = DefaultTicketTimeout;
            // Zero turns off each numeric limit in SsoSecuritySettings' checks: length, lifetime,
            // history, bad logins and repeats. Flags use 1 and 0, so the defaults are
            // case-sensitive passwords, no character-class rules, name-as-password rejected and
            // the policy enabled.
            retVal[ObjectDescriptors.SsoSetting.Properties.PasswordMinimumLength.Index] = 0;
            retVal[ObjectDescriptors.SsoSetting.Properties.PasswordMaximumLength.Index] = 0;
            retVal[ObjectDescriptors.SsoSetting.Properties.PasswordLifeTime.Index] = 0;
            retVal[ObjectDescriptors.SsoSetting.Properties.PasswordMaximumHistorySize.Index] = 0;
            retVal[ObjectDescriptors.SsoSetting.Properties.MaximumBadLogins.Index] = 0;
            retVal[ObjectDescriptors.SsoSetting.Properties.MaximumRepeatedChars.Index] = 0; 
            retVal[ObjectDescriptors.SsoSetting.Properties.PasswordCaseSensitive.Index] = 1; 
            retVal[ObjectDescriptors.SsoSetting.Properties.UseLowerChar.Index] = 0; 
            retVal[ObjectDescriptors.SsoSetting.Properties.UserUpperChar.Index] = 0;
            retVal[ObjectDescriptors.SsoSetting.Properties.UseNumberChar.Index] = 0; 
            retVal[ObjectDescriptors.SsoSetting.Properties.UseSpecialChar.Index] = 0;
            retVal[ObjectDescriptors.SsoSetting.Properties.AllowNameAsPassword.Index] = 0;
            retVal[ObjectDescriptors.SsoSetting.Properties.DisablePasswordPolicy.Index] = 0;
            
            // Both inserts use the same ssoId, linking the oSettingO row to the oSetting row.
            string cmd = string.Format(
                "INSERT INTO oSettingO (IDSetting) VALUES ('{0}')", ssoId);
            repository.SsoConnector.RunSqlVoid(cmd);
            
            // Only ID, name, SSOGuid and timeout are written; the policy values set above exist
            // only in the returned record. Single quotes in the name are doubled so it fits inside
            // the quoted SQL literal.
            cmd = string.Format(
                "INSERT INTO oSetting (IDSetting,Name,SSOGuid,TicketTimeout) VALUES ('{0}','{1}','{2}',{3})",
                ssoId, name.Replace("'", "''"), ssoGuid, DefaultTicketTimeout);
            repository.SsoConnector.RunSqlVoid(cmd);
            
            // The new SsoSettings loads this in-memory record, not a re-read of the inserted rows.
            return retVal;
        }
    }
}
