/*
 * Registers the seven property descriptors of ApplicationBookingStoreUserSetting against the owner
 * passed in, and defines an empty dependency set for it.
 */
namespace ZalneZa.Repository.Common.Metadata.Generated
{
  public static partial class ObjectDescriptorClasses
  {
    public sealed partial class ApplicationBookingStoreUserSetting : ObjectDescriptor
    {
        public sealed partial class ApplicationBookingStoreUserSettingProperties : ObjectProperties
        {
            internal ApplicationBookingStoreUserSettingProperties(PropertyOwnerDescriptor owner) : base(owner)
            {
                // Positions run 1 to 7 in registration order, and the second and third numbers are
                // equal in every call. IDAuthorizationObject, Value and IDProjectContent pass true
                // as the fourth argument; the other four pass false.
                IDProjectOrModel = RegisterProperty(new PropertyDescriptor("IDProjectOrModel", 1, 1, false, 0, true, owner));
                IDAuthorizationObject = RegisterProperty(new PropertyDescriptor("IDAuthorizationObject", 2, 2, true, 0, true, owner));
                IDSetting = RegisterProperty(new PropertyDescriptor("IDSetting", 3, 3, false, 0, true, owner));
                // Value is the only entry here with a nonzero fifth argument, 2000.
                Value = RegisterProperty(new PropertyDescriptor("Value", 4, 4, true, 2000, true, owner));
                IDProjectContent = RegisterProperty(new PropertyDescriptor("IDProjectContent", 5, 5, true, 0, true, owner));
                ProjectContentState = RegisterProperty(new PropertyDescriptor("ProjectContentState", 6, 6, false, 0, true, owner));
                IsProjectContentProtected = RegisterProperty(new PropertyDescriptor("IsProjectContentProtected", 7, 7, false, 0, true, owner));
            }
        }
        
        /// <summary>
        /// Declares no dependency fields, so its constructor registers nothing.
        /// </summary>
        public sealed class ApplicationBookingStoreUserSettingDependencies : ObjectDependencies
        {
            internal ApplicationBookingStoreUserSettingDependencies()
            {
            }
        }
    }
  }
}
