using ZalneZa.Common;
using ZalneZa.Common.Database.Common;
using ZalneZa.Common.Validation;
using ZalneZa.Repository.Common.Metadata;
using ZalneZa.Repository.Common.Metadata.Selection;
using ZalneZa.Repository.Contracts.DataContracts;
using ZalneZa.Repository.Contracts.DataContracts.Notifications;
using ZalneZa.Repository.Metadata.Exceptions;
using System.ComponentModel;

namespace ZalneZa.Repository.Metadata.Objects
{
    /// <exclude/>
    public class ProjectLanguageSettingHistory : HistoryBase
    {
        #region Constructor

        // internal constructor, programmers should use factory method
        internal ProjectLanguageSettingHistory(DataObjectBase parent) : base(parent)
        {
        }
        #endregion


        #region Attributes

        #region IDProject

        /// <summary>
        /// Current value of property IDProject in this Project Language Setting object.
        /// </summary>
        public ObjectId IDProject
        {
            get 
            { 
                // OnAccess runs before each read so the base can prepare RawData for this history
                // entry first.
                OnAccess();
                return RawData.GetValue<ObjectId>(ProjectLanguageSetting.ObjectType.Properties.IDProject); 
            }
        }
        
        #endregion IDProject


        #region Enabled

        /// <summary>
        /// Current value of property Enabled in this Project Language Setting object.
        /// 
        /// Description
        /// 	Indicates that language setting is enabled for the project
        /// 
        /// </summary>
        public bool Enabled
        {
            get 
            { 
                OnAccess();
                return RawData.GetValue<bool>(ProjectLanguageSetting.ObjectType.Properties.Enabled); 
            }
        }
        
        #endregion Enabled


        #region IsDefault

        /// <summary>
        /// Current value of property IsDefault in this Project Language Setting object.
        /// 
        /// Description
        /// 	Indicates that this language setting is the default language setting for the project.
        /// All the language controls in project should be defaulted to this setting when they are created.
        /// There can only be one language setting which is the default language setting for a project.
        /// 
        /// </summary>
        public bool IsDefault
        {
            get 
            { 
                OnAccess();
                return RawData.GetValue<bool>(ProjectLanguageSetting.ObjectType.Properties.IsDefault); 
            }
        }
        
        #endregion IsDefault

        #endregion
    }
}
