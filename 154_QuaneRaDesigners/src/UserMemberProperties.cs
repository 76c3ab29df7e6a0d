/*
 * Adds, removes, reorders and queries the member properties stored on a server list model. Add
 * creates any missing parts of the MemberProperties container first. Remove tears the container
 * down again once its list is empty, so the model holds null rather than an empty container. The
 * read methods treat a missing container or list as empty. Entries are located by comparing their
 * TypedString values with ==.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using QuaneRa.Executor;
using QuaneRa.Executor.ListObjectModel;
using EltaNor.DatabaseObjectModel.Olap;

namespace QuaneRa.Designers
{
    internal class UserMemberProperties : IMemberPropertiesTransformer
    {
        private readonly ServerListModel _listModel;
  
        /// <summary>
        /// A null model is rejected with a NullReferenceException, so every member can use
        /// _listModel without a check.
        /// </summary>
        public UserMemberProperties(ServerListModel listModel)
        {
            if (listModel == null)
            {
                throw new NullReferenceException("Server list model has to be specified!");                
            }
            _listModel = listModel;
        }

        /// <summary>
        /// Initialize runs first, so the container, an Enable flag set to true and the list all
        /// exist. An existing entry with the same value is not checked for, so adding twice gives
        /// two entries.
        /// </summary>
        public void AddMemberProperty(TypedString memberProperty, MemberPropertyType memberPropertyType)
        {       
            Initialize();
            _listModel.MemberProperties.Properties.Add(new MemberProperty(memberProperty, memberPropertyType));       
        }

        /// <summary>
        /// Nothing happens when the list is missing or the entry is not removed. A successful
        /// removal that empties the list discards the whole container, its Enable flag included.
        /// </summary>
        public void RemoveMemberProperty(TypedString memberProperty)
        {            
            bool result = false;
            if (AreMemberPropertiesAvailable()) 
            { 
                result = _listModel.MemberProperties.RemoveMemberProperty(memberProperty);
            }
            if (result)
            {
                CleanNotUsedMemberProperties();
            }
        }

        /// <summary>
        /// Needs at least two entries and a known value. The entry is removed, then inserted at its
        /// old index plus offset. For example, shifting B by +1 in [A,B,C]: pos is 1, removal gives
        /// [A,C], and inserting at 2 gives [A,C,B].
        /// </summary>
        public bool ShiftMemberProperty(TypedString memberPropertyValue, int offset)
        {
            if (((IMemberPropertiesTransformer)this).MemberPropertiesCount >= 2)
            {
                var memberProperties = _listModel.MemberProperties.Properties;
                var property = GetMemberProperty(memberPropertyValue);
                if (property != null)
                {
                    int pos = memberProperties.IndexOf(property);
                    if (memberProperties.Remove(property))
                    {
                        memberProperties.Insert(pos + offset, property);
                        return true;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Wraps the live list rather than copying it, so later changes show through. A missing
        /// list gives an empty collection.
        /// </summary>
        public ReadOnlyCollection<MemberProperty> GetMemberProperties()
        {
            if (AreMemberPropertiesAvailable())
            {
                return new ReadOnlyCollection<MemberProperty>(_listModel.MemberProperties.Properties);
            }
            return new ReadOnlyCollection<MemberProperty>(new List<MemberProperty>());
        }

        /// <summary>
        /// Returns the type of the first matching entry. It throws ArgumentException when no entry
        /// matches or no list exists.
        /// </summary>
        public MemberPropertyType GetMemberPropertyType(TypedString typedMemberProperty)
        {
            if (AreMemberPropertiesAvailable())
            {
                foreach (var property in _listModel.MemberProperties.Properties)
                {
                    if (property.Value == typedMemberProperty)
                    {
                        return property.Type;
                    }
                }
            }                        
            throw new ArgumentException("Invalid element property!");
        }

        /// <summary>
        /// A null or unknown preceding value moves the property to the front. Otherwise the
        /// preceding index is taken after removal. For example, in [A,B,C], moving A after C removes
        /// A, reads index 1, and inserts at 2: [B,C,A].
        /// </summary>
        public void MoveMemberProperty(TypedString memberPropertyValue, TypedString precedingMemberPropertyValue)
        {
            if (AreMemberPropertiesAvailable())
            {
                var memberProperties = _listModel.MemberProperties.Properties;               
                var property = GetMemberProperty(memberPropertyValue);
                var precedingProperty = GetMemberProperty(precedingMemberPropertyValue);
                if (precedingProperty == null)
                {
                    memberProperties.Remove(property);
                    memberProperties.Insert(0, property);
                    return;
                }
                memberProperties.Remove(property);
                int positon = GetMemberPropertyValueIdx(precedingMemberPropertyValue);
                memberProperties.Insert(positon + 1, property);
            }            
        }

        /// <summary>
        /// Returns the formula-typed entries in a new list. It returns null, not an empty
        /// collection, when none exist, and AreCustomMemberPropertiesAvailable relies on that.
        /// </summary>
        public ReadOnlyCollection<MemberProperty> GetCustomMemberProperties()
        {
            if (AreMemberPropertiesAvailable())
            {
                var members = new List<MemberProperty>();
                foreach (var property in _listModel.MemberProperties.Properties)
                {
                    if (property.Value.Type == QuaneRa.Executor.ListObjectModel.ValueType.Formula)
                    {
                        members.Add(property);                    
                    }
                }
                if (members.Count > 0)
                {
                    return new ReadOnlyCollection<MemberProperty>(members);
                }
            }
            return null;
        }

        /// <summary>
        /// Reads as true when the container or its flag is missing, and otherwise follows the flag.
        /// The setter needs an existing container.
        /// </summary>
        public bool Enable
        {
            get 
            {
                if (_listModel.MemberProperties == null || _listModel.MemberProperties.Enable == null || (bool)_listModel.MemberProperties.Enable == true)
                {
                    return true;
                }
                return false;
            }
            set
            {
                _listModel.MemberProperties.Enable = (TypedBool)value;
            }
        }

        public int MemberPropertiesCount
        {
            get 
            {
                if (!AreMemberPropertiesAvailable())
                {
                    return 0;
                }
                return _listModel.MemberProperties.Properties.Count;
            }
        }

        /// <summary>
        /// Returns 0 when there are no formula entries, since GetCustomMemberProperties returns
        /// null in that case.
        /// </summary>
        public int CustomMemberPropertiesCount
        {
            get 
            {
                if (!AreCustomMemberPropertiesAvailable())
                {
                    return 0;
                }
                return ((IMemberPropertiesTransformer)this).GetCustomMemberProperties().Count;                
            }
        }

        /// <summary>
        /// Returns -1 when the list is missing or the value is not found.
        /// </summary>
        private int GetMemberPropertyValueIdx(TypedString memberPropertyValue)
        {
            if (AreMemberPropertiesAvailable())
            {
                var memberProperty = GetMemberProperty(memberPropertyValue);
                if (memberProperty != null)
                {
                    return _listModel.MemberProperties.Properties.IndexOf(memberProperty);
                }
            }
            return -1;
        }

        /// <summary>
        /// Scans the whole list and keeps the last match, so with duplicates it returns the later
        /// entry.
        /// </summary>
        private MemberProperty GetMemberProperty(TypedString memberPropertyValue)
        {
            MemberProperty memberProperty = null;
            if (AreMemberPropertiesAvailable())
            {
                var memberProperties = _listModel.MemberProperties.Properties;
                foreach (var property in memberProperties)
                {
                    if (property.Value == memberPropertyValue)
                    {
                        memberProperty = property;
                    }
                }
            }            
            return memberProperty;
        }

        private bool AreMemberPropertiesAvailable()
        {
            return _listModel.MemberProperties != null && _listModel.MemberProperties.Properties != null;
        }

        private bool AreCustomMemberPropertiesAvailable()
        {
            return ((IMemberPropertiesTransformer)this).GetCustomMemberProperties() != null ? true : false;
        }

        /// <summary>
        /// Creates only the missing parts and keeps any that already exist.
        /// </summary>
        private void Initialize()
        {
            if (_listModel.MemberProperties == null)
            {
                _listModel.MemberProperties = new MemberProperties();
            }
            if (_listModel.MemberProperties.Enable == null)
            {
                _listModel.MemberProperties.Enable = new TypedBool(true);
            }
            if (_listModel.MemberProperties.Properties == null)
            {
                _listModel.MemberProperties.Properties = new GenericList<MemberProperty>();
            }            
        }

        /// <summary>
        /// First nulls an empty list. The second check then sees no list and drops the whole
        /// container, which also removes a container that already had no list.
        /// </summary>
        private void CleanNotUsedMemberProperties()
        {
            if (AreMemberPropertiesAvailable() && _listModel.MemberProperties.Properties.Count == 0)
            {
                _listModel.MemberProperties.Properties = null;
            }
            if (!AreMemberPropertiesAvailable())
            {
                _listModel.MemberProperties = null;
            }
        }
    }
}
