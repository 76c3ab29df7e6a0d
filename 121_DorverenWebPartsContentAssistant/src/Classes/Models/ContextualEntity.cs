using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using Dorveren.WebParts.ContentAssistant.Classes.Core;

namespace Dorveren.WebParts.ContentAssistant.Classes.Models
{
    /// <summary>
    /// This class is wrapper class for JSON serialization.
    /// </summary>
    [DataContract]
    public class ContentAssistantKeywordsData
    {
        /// <summary>
        /// Gets or sets the Content Assisant Keywords.
        /// </summary>
        /// <value>
        /// The Content Assistant Keywords.
        /// </value>
        [DataMember]
        public ContentAssistantKeywords contentAssistantKeywords { get; set; }
    }

    /// <summary>
    /// User keyword and contextual entity keywords class.
    /// </summary>
    [DataContract]
    public class ContentAssistantKeywords
    {
        /// <summary>
        /// Gets or sets context data.
        /// </summary>
        /// <value>
        /// The business context data.
        /// </value>
        [DataMember]
        public ContextualEntityData businessContext { get; set; }

        /// <summary>
        /// Gets or sets user keywords.
        /// </summary>
        /// <value>
        /// User keywords.
        /// </value>
        [DataMember]
        public string userKeywords { get; set; }
    }

    /// <summary>
    /// Contextual entity data.
    /// </summary>
    [DataContract]
    public class ContextualEntityData
    {
        /// <summary>
        /// Gets or sets the contextual entities.
        /// </summary>
        /// <value>
        /// The contextual entities.
        /// </value>
        [DataMember]
        public ContextualEntities data { get; set; }
    }

    /// <summary>
    /// Contextual entities to which the web page applies: e.g. customer C12345 and order O1234567
    /// </summary>
    [DataContract]
    public class ContextualEntities
    {
        /// <summary>
        /// Gets or sets the list of contextual entites.
        /// </summary>
        /// <value>
        /// The entities.
        /// </value>
        [DataMember]
        public IEnumerable<ContextualEntity> entities { get; set; }
    }
    
    /// <summary>
    /// Contextual Entity was originally defined in CompanyOn code.  This class is a close replica of the original class
    /// with static contexts added.
    /// </summary>
    [DataContract]
    public class ContextualEntity
    {
        /// <summary>
        /// Gets or sets the type of the entity.
        /// </summary>
        /// <value>
        /// The type of the entity.
        /// </value>
        [DataMember]
        public string entityType { get; set; }

        /// <summary>
        /// Gets or sets the translated text.
        /// </summary>
        /// <value>
        /// The translated text.
        /// </value>
        [DataMember]
        public string translatedText { get; set; }

        /// <summary>
        /// Gets or sets the type of the translated entity.
        /// </summary>
        /// <value>
        /// The type of the translated entity.
        /// </value>
        [DataMember]
        public string translatedEntityType { get; set; }

        /// <summary>
        /// Gets or sets the name of the entity.
        /// </summary>
        /// <value>
        /// The name of the entity.
        /// </value>
        [DataMember]
        public string name { get; set; }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        /// <value>
        /// The description.
        /// </value>
        [DataMember]
        public string description { get; set; }

        /// <summary>
        /// Gets or sets the accounting entity.
        /// </summary>
        /// <value>
        /// The accounting entity.
        /// </value>
        [DataMember]
        public string accountingEntity { get; set; }

        /// <summary>
        /// Gets or sets the location.
        /// </summary>
        /// <value>
        /// The location.
        /// </value>
        [DataMember]
        public string location { get; set; }

        /// <summary>
        /// Gets or sets the id1.
        /// </summary>
        /// <value>
        /// The id1.
        /// </value>
        [DataMember]
        public string id1 { get; set; }

        /// <summary>
        /// Gets or sets the id2.
        /// </summary>
        /// <value>
        /// The id2.
        /// </value>
        [DataMember]
        public string id2 { get; set; }

        /// <summary>
        /// Gets or sets the id3.
        /// </summary>
        /// <value>
        /// The id3.
        /// </value>
        [DataMember]
        public string id3 { get; set; }

        /// <summary>
        /// Gets or sets the id4.
        /// </summary>
        /// <value>
        /// The id4.
        /// </value>
        [DataMember]
        public string id4 { get; set; }

        /// <summary>
        /// Gets or sets the id5.
        /// </summary>
        /// <value>
        /// The id5.
        /// </value>
        [DataMember]
        public string id5 { get; set; }

        /// <summary>
        /// Gets or sets the id6.
        /// </summary>
        /// <value>
        /// The id6.
        /// </value>
        [DataMember]
        public string id6 { get; set; }

        /// <summary>
        /// Gets or sets the id7.
        /// </summary>
        /// <value>
        /// The id7.
        /// </value>
        [DataMember]
        public string id7 { get; set; }

        /// <summary>
        /// Gets or sets the id8.
        /// </summary>
        /// <value>
        /// The id8.
        /// </value>
        [DataMember]
        public string id8 { get; set; }

        /// <summary>
        /// Gets or sets the id9.
        /// </summary>
        /// <value>
        /// The id9.
        /// </value>
        [DataMember]
        public string id9 { get; set; }

        /// <summary>
        /// Gets or sets the id10.
        /// </summary>
        /// <value>
        /// The id10.
        /// </value>
        [DataMember]
        public string id10 { get; set; }

        /// <summary>
        /// Gets or sets the id11.
        /// </summary>
        /// <value>
        /// The id11.
        /// </value>
        [DataMember]
        public string id11 { get; set; }

        /// <summary>
        /// Gets or sets the id12.
        /// </summary>
        /// <value>
        /// The id12.
        /// </value>
        [DataMember]
        public string id12 { get; set; }

        /// <summary>
        /// Gets or sets the id13.
        /// </summary>
        /// <value>
        /// The id13.
        /// </value>
        [DataMember]
        public string id13 { get; set; }

        /// <summary>
        /// Gets or sets the id14.
        /// </summary>
        /// <value>
        /// The id14.
        /// </value>
        [DataMember]
        public string id14 { get; set; }

        /// <summary>
        /// Gets or sets the id15.
        /// </summary>
        /// <value>
        /// The id15.
        /// </value>
        [DataMember]
        public string id15 { get; set; }

        /// <summary>
        /// Gets the comma separated entity i ds.
        /// </summary>
        /// <returns>Returns the comma separated entity id's</returns>
        public string GetCommaSeparatedEntityIDs()
        {
            // Non-empty ids in order id1 through id15. For example, id1="C1" and id3="O2" give
            // "C1,O2".
            return string.Join(",", GetEntityIDsList().ToArray());
        }

        /// <summary>
        /// Gets the cookie keywords.
        /// </summary>
        /// <returns>Returns cookie keywords</returns>
        public string GetCookieKeywords()
        {
            // Values are joined with no separator. For example, accountingEntity "AE", location
            // "L1" and id1 "C1" give "AEL1C1".
            return string.Join(string.Empty, GetCookieKeywordsList().ToArray());
        }

        /// <summary>
        /// Gets the contextual search text.
        /// </summary>
        /// <returns>Returns the contextual search text</returns>
        public string GetContextualSearchText()
        {
            List<string> keywordsList = GetContextualKeywordsList();
            // Each non-empty field becomes a Keywords property restriction joined by AND. For
            // example, accountingEntity "AE" and id1 "C1" give Keywords:"accountingEntity":"AE"
            // AND Keywords:"id1":"C1". With no values, the result is an empty string.
            string contextResultString = string.Join(ContentConstants.AndCondition + ContentConstants.Keywords + ":", keywordsList.ToArray());
            contextResultString = string.IsNullOrEmpty(contextResultString) ? String.Empty : ContentConstants.Keywords + ":" + contextResultString.Trim();
            return contextResultString;
        }

        /// <summary>
        /// Determines if the json entity is a match of the given context.
        /// </summary>
        /// <param name="jsonEntity">jsonEntity</param>
        /// <returns>true if the given entity has all the context</returns>
        public bool IsContextMatch(ContextualEntity jsonEntity)
        {
            // Every filled field on this instance must match the other entity (case-insensitive).
            // Empty fields here act as wildcards. Name, description and translated texts are not
            // compared.
            if (!IsContextValueMatch(this.accountingEntity, jsonEntity.accountingEntity)) { return false; }
            if (!IsContextValueMatch(this.location, jsonEntity.location)) { return false; }
            if (!IsContextValueMatch(this.entityType, jsonEntity.entityType)) { return false; }
            if (!IsContextValueMatch(this.id1, jsonEntity.id1)) { return false; }
            if (!IsContextValueMatch(this.id2, jsonEntity.id2)) { return false; }
            if (!IsContextValueMatch(this.id3, jsonEntity.id3)) { return false; }
            if (!IsContextValueMatch(this.id4, jsonEntity.id4)) { return false; }
            if (!IsContextValueMatch(this.id5, jsonEntity.id5)) { return false; }
            if (!IsContextValueMatch(this.id6, jsonEntity.id6)) { return false; }
            if (!IsContextValueMatch(this.id7, jsonEntity.id7)) { return false; }
            if (!IsContextValueMatch(this.id8, jsonEntity.id8)) { return false; }
            if (!IsContextValueMatch(this.id9, jsonEntity.id9)) { return false; }
            if (!IsContextValueMatch(this.id10, jsonEntity.id10)) { return false; }
            if (!IsContextValueMatch(this.id11, jsonEntity.id11)) { return false; }
            if (!IsContextValueMatch(this.id12, jsonEntity.id12)) { return false; }
            if (!IsContextValueMatch(this.id13, jsonEntity.id13)) { return false; }
            if (!IsContextValueMatch(this.id14, jsonEntity.id14)) { return false; }
            if (!IsContextValueMatch(this.id15, jsonEntity.id15)) { return false; }
            return true;
        }

        /// <summary>
        /// Determines if the json entity is a match of the given context.
        /// </summary>
        /// <param name="searchContextValue">Search context value</param>
        /// <param name="jsonContextValue">Json context value</param>
        /// <returns>true if the given entity has all the context</returns>
        private bool IsContextValueMatch(string searchContextValue, string jsonContextValue)
        {
            bool isSearchMatch = false;
            // The rule is asymmetric. An empty search value matches anything, but a filled search
            // value never matches an empty json value.
            if (string.IsNullOrEmpty(searchContextValue))
            {
                //if the search attribute doesn't have the context's attribute assume that the entity matches.
                isSearchMatch = true;
            }
            else if (!string.IsNullOrEmpty(jsonContextValue))
            {
                if (string.Equals(searchContextValue, jsonContextValue, StringComparison.OrdinalIgnoreCase))
                {
                    isSearchMatch = true;
                }
            }
            return isSearchMatch;
        }

        /// <summary>
        /// Gets the contextual keywords list.
        /// </summary>
        /// <returns>Return the contextual keywords list</returns>
        private List<string> GetContextualKeywordsList()
        {
            List<string> columnValueList = new List<string>();
            AddKeyValueToList(columnValueList, "accountingEntity", this.accountingEntity);
            AddKeyValueToList(columnValueList, "location", this.location);
            AddKeyValueToList(columnValueList, "entityType", this.entityType);
            AddKeyValueToList(columnValueList, "id1", this.id1);
            AddKeyValueToList(columnValueList, "id2", this.id2);
            AddKeyValueToList(columnValueList, "id3", this.id3);
            AddKeyValueToList(columnValueList, "id4", this.id4);
            AddKeyValueToList(columnValueList, "id5", this.id5);
            AddKeyValueToList(columnValueList, "id6", this.id6);
            AddKeyValueToList(columnValueList, "id7", this.id7);
            AddKeyValueToList(columnValueList, "id8", this.id8);
            AddKeyValueToList(columnValueList, "id9", this.id9);
            AddKeyValueToList(columnValueList, "id10", this.id10);
            AddKeyValueToList(columnValueList, "id11", this.id11);
            AddKeyValueToList(columnValueList, "id12", this.id12);
            AddKeyValueToList(columnValueList, "id13", this.id13);
            AddKeyValueToList(columnValueList, "id14", this.id14);
            AddKeyValueToList(columnValueList, "id15", this.id15);
            return columnValueList;
        }

        /// <summary>
        /// Adds the key value to list.
        /// </summary>
        /// <param name="keyValueList">The key value list.</param>
        /// <param name="key">The key.</param>
        /// <param name="value">The value.</param>
        private void AddKeyValueToList(List<string> keyValueList, string key, string value)
        {
            if (keyValueList != null && !string.IsNullOrEmpty(key) && !string.IsNullOrEmpty(value))
            {
                // Produces a quoted "key":"value" pair, matching how keywords are queried in
                // GetContextualSearchText.
                string containsKeyValue = "\"" + key + "\":\"" + value + "\"";
                keyValueList.Add(containsKeyValue);
            }
        }

        /// <summary>
        /// Accounting entity, location and entity type come first, followed by the entity ids.
        /// </summary>
        private List<string> GetCookieKeywordsList()
        {
            List<string> list = new List<string>();
            AddValueToList(list, this.accountingEntity);
            AddValueToList(list, this.location);
            AddValueToList(list, this.entityType);
            // Union drops duplicates. If id1 equals the location, for example, it appears only
            // once.
            list = list.Union(GetEntityIDsList()).ToList();
            return list;
        }

        /// <summary>
        /// Gets the entity ids list.
        /// </summary>
        /// <returns>Return entity ids list</returns>
        private List<string> GetEntityIDsList()
        {
            List<string> columnValueList = new List<string>();
            AddValueToList(columnValueList, this.id1);
            AddValueToList(columnValueList, this.id2);
            AddValueToList(columnValueList, this.id3);
            AddValueToList(columnValueList, this.id4);
            AddValueToList(columnValueList, this.id5);
            AddValueToList(columnValueList, this.id6);
            AddValueToList(columnValueList, this.id7);
            AddValueToList(columnValueList, this.id8);
            AddValueToList(columnValueList, this.id9);
            AddValueToList(columnValueList, this.id10);
            AddValueToList(columnValueList, this.id11);
            AddValueToList(columnValueList, this.id12);
            AddValueToList(columnValueList, this.id13);
            AddValueToList(columnValueList, this.id14);
            AddValueToList(columnValueList, this.id15);
            return columnValueList;
        }

        /// <summary>
        /// Adds the value to list.
        /// </summary>
        /// <param name="list">The list.</param>
        /// <param name="value">The value.</param>
        private void AddValueToList(List<string> list, string value)
        {
            // Null or empty values are skipped, so the lists hold only filled fields.
            if (list != null && !string.IsNullOrEmpty(value))
            {
                list.Add(value);
            }
        }
    }
}
