/*
 * Keeps, per object type, the list of properties that the repository's metadata marks as
 * encrypted. It uses that list to code values in a row before it is written and to decode two-way
 * values in rows that are read. The list is loaded lazily: both public methods call EnsureValid,
 * which runs LoadObjects once to query the sObjType and sObjProp tables through the repository's
 * connector. DataTable columns are matched to cached property names ignoring case, and each match
 * is handled according to its EncryptionType. Values that already end with that type's literal
 * suffix are left as they are.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Threading;
using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Exceptions;
using ZalneZa.Repository.Common.Metadata;

namespace ZalneZa.Repository.Core.Objects
{
    /// <summary>
    /// A cache of data about encrypted properties for a repository.
    /// </summary>
    internal class EncryptedPropertyCache
    {
        /// <summary>
        /// The repository.
        /// </summary>
        private readonly RepositoryBase _repository;

        /// <summary>
        /// The objects.
        /// </summary>
        private Dictionary<ObjectDescriptor, List<EncryptedProperty>> _objects;

        /// <summary>
        /// Initializes a new instance of the <see cref="EncryptedPropertyCache"/> class.
        /// </summary>
        /// <param name="repository">The repository.</param>
        public EncryptedPropertyCache(RepositoryBase repository)
        {
            // A null repository is rejected here, so later calls can use its SSO settings,
            // connector and object types without checks.
            ArgumentValidator.IsNotNull("repository", repository);

            _repository = repository;
        }

        /// <summary>
        /// Encrypts a row of data.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="data">The data.</param>
        /// <param name="insert">if set to <c>true</c> [insert].</param>
        /// <returns>
        /// True if data was encrypted.
        /// </returns>
        public bool EncryptProperties(ObjectDescriptor objectType, DataTable data, bool insert)
        {
            ArgumentValidator.IsNotNull("objectType", objectType);
            // Exactly one row is required, because encryption reads and writes only Rows[0]. A
            // null table and a table with zero or several rows all fail with the same message.
            ArgumentValidator.IsTrue("data", data != null && data.Rows.Count == 1, "Data table is empty.");

            // Loads the property map on first use; after that, _objects is reused for the life of
            // this instance.
            this.EnsureValid();

            List<EncryptedProperty> properties;

            // If we cannot find any encrypted properties for the given object type, exit
            if (!_objects.TryGetValue(objectType, out properties))
            {
                // An object type with no encrypted properties returns false and leaves the table
                // untouched.
                return false;
            }

            var row = data.Rows[0];

            // Otherwise, iterate through the columns in the data
            // If any of the columns are mapped to an object property that is encrypted...
            var encrypted = false;

            // Every column is checked against the type's property list, and columns with no
            // matching name are skipped. The result becomes true on any match, even when the value
            // is left unchanged (type None, an already suffixed value, or a Password column on a
            // type other than SsoManualUser).
            foreach (DataColumn column in data.Columns)
            {
                // Names match case-insensitively under the invariant culture, so a column PASSWORD
                // matches a property Password; if names repeat, the first one in the list wins.
                var property = properties.FirstOrDefault(p => string.Equals(p.Name, column.ColumnName, StringComparison.InvariantCultureIgnoreCase));

                if (property != null)
                {
                    // ...encrypt the value in the column using the CObjProp's encryption type
                    var value = row[column].ToString();
                    encrypted = true;

                    switch (property.Type)
                    {
                        case EncryptionType.None:
                            break;
                        case EncryptionType.Password:
                            // Determine if this is an SSO manual user and we need to add the case sensitivity back in with the password
                            if (!value.EndsWith("?pW:DwC?") && !value.EndsWith("?pW:DwC?".ToUpperInvariant()) && (objectType == ObjectDescriptors.SsoManualUser))
                            {
                                // Case sensitivity starts from the repository's SSO settings. It
                                // is overridden only when the row's UserSecurity column holds
                                // serialized settings with a non-null UseCaseSensitivePassword.
                                // This branch runs only for SsoManualUser rows whose value ends in
                                // neither the literal suffix nor its upper-case form.
                                var usesCaseSensitivePassword = _repository.SsoSettings.PasswordCaseSensitive;
                                var securitySettings = row[ObjectDescriptors.SsoManualUser.Properties.UserSecurity.Index];

                                if (securitySettings != null && !(securitySettings is DBNull))
                                {
                                    var settingsObject = UserSecuritySettings.Deserialize((string)securitySettings);

                                    if (settingsObject.UseCaseSensitivePassword != null)
                                    {
                                        usesCaseSensitivePassword = settingsObject.UseCaseSensitivePassword.Value;
                                    }
                                }

                                // The coded password is built from the row's Name column, the
                                // plain value, the case-sensitivity flag and the current thread's
                                // UI culture name, and it replaces the value in place.
                                row[column] = Cryptography.CodePassword(row[ObjectDescriptors.SsoManualUser.Properties.Name.Index].ToString(), value, usesCaseSensitivePassword, Thread.CurrentThread.CurrentUICulture.Name);
                            }

                            break;
                        case EncryptionType.OneWay:
                            // One-way coding uses the row's column named Name together with the
                            // value, so that column must exist or the DataRow indexer throws.
                            // Values already ending in the literal suffix are kept.
                            if (!value.EndsWith("?oW:DwC?"))
                            {
                                row[column] = Cryptography.CodeOneWay(row["Name"].ToString(), value);
                            }

                            break;
                        case EncryptionType.TwoWay:
                            // A value already ending in the two-way suffix is kept as is;
                            // DecryptProperties looks for the same suffix to decide what to
                            // decode.
                            if (!value.EndsWith("?tW:DwC?"))
                            {
                                row[column] = Cryptography.CodeTwoWay(value);
                            }
                            break;
                    }
                }
            }

            // Return whether we encrypted the data
            return encrypted;
        }

        /// <summary>
        /// Decrypts the properties in a data table.
        /// </summary>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="data">The data.</param>
        /// <returns>
        /// True if data was decrypted.
        /// </returns>
        public bool DecryptProperties(ObjectDescriptor objectType, DataTable data)
        {
            ArgumentValidator.IsNotNull("objectType", objectType);
            // Unlike EncryptProperties, any number of rows is accepted, including none.
            ArgumentValidator.IsNotNull("data", data);

            this.EnsureValid();

            List<EncryptedProperty> properties;

            // If we cannot find any encrypted properties for the given object type, exit
            if (!_objects.TryGetValue(objectType, out properties))
            {
                return false;
            }

            // The flag is set inside the row loop, so a table with no rows returns false even when
            // its columns match encrypted properties.
            var decrypted = false;

            // Otherwise, iterate through the rows in the data   
            foreach (DataRow row in data.Rows)
            {
                // And then the columns in the row
                // If any of the columns are mapped to an object property that is encrypted...
                foreach (DataColumn column in data.Columns)
                {
                    var property = properties.FirstOrDefault(p => string.Equals(p.Name, column.ColumnName, StringComparison.InvariantCultureIgnoreCase));

                    if (property != null)
                    {
                        decrypted = true;

                        switch (property.Type)
                        {
                            case EncryptionType.None:
                                break;
                            // Password and one-way values are never decoded; only TwoWay columns
                            // change.
                            case EncryptionType.Password:
                                break;
                            case EncryptionType.OneWay:
                                break;
                            case EncryptionType.TwoWay:
                                // ...decrypt the value in the column using the CObjProp's encrpytion type
                                var value = row[column].ToString();
                                // Only values ending with the two-way suffix are decoded in place.
                                // Any other text in a TwoWay column is returned exactly as it was
                                // read.
                                if (value.EndsWith("?tW:DwC?"))
                                {
                                    row[column] = Cryptography.DecodeTwoWay(value);
                                }

                                break;
                        }
                    }
                }
            }

            // Return whether we decrypted the data
            return decrypted;
        }

        /// <summary>
        /// Ensures the valid only.
        /// </summary>
        private void EnsureValid()
        {
            // _objects is assigned only at the end of a successful LoadObjects, so if loading
            // throws it stays null and the next call tries again.
            if (_objects == null)
            {
                this.LoadObjects();
            }
        }

        /// <summary>
        /// Loads the objects.
        /// </summary>
        private void LoadObjects()
        {
            // The map is built in a local dictionary and published at the end, so callers never
            // see a partly filled map.
            var objects = new Dictionary<ObjectDescriptor, List<EncryptedProperty>>();

            try
            {
                // Read the cObjProp metadata table and generate ObjectProp objects for all the CObjProps that have been marked as encrypted and stuff them in a Dictionary
                var sql = string.Format("select sObjType.IDObjType, sObjProp.Name, sObjProp.CryptType from sObjType {0}, sObjProp {0} where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsCrypted='1')", "#NOLOCKHINT#");

                // The SQL text carries the literal #NOLOCKHINT# token after each table name and is
                // passed to the connector as written.
                using (var table = _repository.Connector.RunSql(sql))
                {
                    // Generate a dictionary index for all crypted properties in the CObjProp table
                    foreach (DataRow row in table.Rows)
                    {
                        // Using information in row
                        var typeId = DataConversion.ToObjectId(row[0]);
                        // Rows whose type id is not among the repository's loaded object types are
                        // skipped.
                        if (_repository.ObjectTypes.Contains(typeId))
                        {
                            var type = _repository.ObjectTypes[typeId].Descriptor;

                            // CryptType is converted to Int16 and cast to EncryptionType. A number
                            // outside 0 to 3 matches no switch case, so such a column counts as
                            // matched but is never changed.
                            var property = new EncryptedProperty(row[1].ToString(), (EncryptionType)Convert.ToInt16(row[2]));

                            // Find the object index, create it if necessary.
                            List<EncryptedProperty> properties;
                            // Groups properties by descriptor, creating the list the first time a
                            // type appears.
                            if (!objects.TryGetValue(type, out properties))
                            {
                                properties = new List<EncryptedProperty>();
                                objects.Add(type, properties);
                            }

                            // Add the property to the list.
                            properties.Add(property);
                        }                        
                    }
                }
            }
            catch (RepositoryDatabaseException)
            {
                // For previous apps that do not have CryptType column in sObjProp
                var sql = string.Format("select sObjType.IDObjType, sObjProp.Name from sObjType {0}, sObjProp {0} where (sObjType.IDObjType=sObjProp.IDObjType) and (sObjProp.IsCrypted='1')", "#NOLOCKHINT#");

                // When the first query throws RepositoryDatabaseException, the same tables are
                // read without CryptType and every encrypted property is treated as OneWay. An
                // exception from this query is not caught and leaves _objects null.
                using (var table = _repository.Connector.RunSql(sql))
                {
                    // Generate a dictionary index for all crypted properties in the CObjProp table
                    foreach (DataRow row in table.Rows)
                    {
                        // Using information in row
                        var typeId = DataConversion.ToObjectId(row[0]);
                        if (_repository.ObjectTypes.Contains(typeId))
                        {
                            var type = _repository.ObjectTypes[typeId].Descriptor;

                            var property = new EncryptedProperty(row[1].ToString(), EncryptionType.OneWay);

                            // Find the object index, create it if necessary.
                            List<EncryptedProperty> properties;
                            if (!objects.TryGetValue(type, out properties))
                            {
                                properties = new List<EncryptedProperty>();
                                objects.Add(type, properties);
                            }

                            // Add the property to the list.
                            properties.Add(property);
                        }
                    }
                }
            }

            _objects = objects;
        }

        /// <summary>
        /// The type of encryption.
        /// </summary>
        private enum EncryptionType
        {
            /// <summary>
            /// LoadObjects casts the CryptType numbers directly to these values.
            /// </summary>
            None = 0,
            Password = 1,
            OneWay = 2,
            TwoWay = 3,
        }

        /// <summary>
        /// An encrypted property.
        /// </summary>
        private class EncryptedProperty
        {
            /// <summary>
            /// Initializes a new instance of the <see cref="EncryptedProperty"/> class.
            /// </summary>
            /// <param name="name">The name.</param>
            /// <param name="type">The type.</param>
            public EncryptedProperty(string name, EncryptionType type)
            {
                // Name is compared with DataTable column names ignoring case, and Type selects the
                // coding used in EncryptProperties and DecryptProperties.
                this.Name = name;
                this.Type = type;
            }

            /// <summary>
            /// Gets the name.
            /// </summary>
            /// <value>The name.</value>
            public string Name { get; private set; }

            /// <summary>
            /// Gets the type.
            /// </summary>
            /// <value>The type.</value>
            public EncryptionType Type { get; private set; }
        }
    }
}
