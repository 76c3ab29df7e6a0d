/*
 * Declares attributes and enums that annotate the object model. Most attributes have no members
 * and act only by being present on a target. A few take a type, a version string, a member kind or
 * an aspect dependency in the constructor and expose it through read-only properties. LogAttribute
 * adds no code of its own and gets its behavior from LogMethodCallAttribute.
 */
namespace ZalneZa.Repository.Metadata
{
    using System;

    // The marker attributes the object model's classes and members carry. They tag code for the
    // tools that read the model (content packages, contract publication, code generation) and hold
    // only the values their users give them.

    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class AdaptationPropertyAttribute : Attribute
    {
        /// <summary>
        /// AllowMultiple lets one target name several adapted types, one attribute instance per
        /// type; the type is stored as given.
        /// </summary>
        public AdaptationPropertyAttribute(Type adaptedType) { AdaptedType = adaptedType; }
        public Type AdaptedType { get; private set; }
    }

    /// <summary>
    /// AllowMultiple lets a member be tagged with several owner types.
    /// </summary>
    [AttributeUsage(AttributeTargets.All, AllowMultiple = true)]
    public sealed class MemberOfAttribute : Attribute
    {
        public MemberOfAttribute(Type ownerType) { OwnerType = ownerType; }
        public Type OwnerType { get; private set; }
    }

    /// <summary>
    /// Allowed once per target; the version string is kept verbatim and never parsed here.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)]
    public sealed class CompileVersionAttribute : Attribute
    {
        public CompileVersionAttribute(string version) { Version = version; }
        public string Version { get; private set; }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DataMemberTypeAttribute : Attribute
    {
        /// <summary>
        /// The attribute stores one of these two values and adds no logic around it.
        /// </summary>
        public enum DataMemberType { Generated, Custom }
        public DataMemberTypeAttribute(DataMemberType memberType) { MemberType = memberType; }
        public DataMemberType MemberType { get; private set; }
    }

    /// <summary>
    /// The encryption a stored property takes.
    /// </summary>
    public enum Encryption { None, GenericPasswordEncryption }

    /// <summary>
    /// Limited to properties; Encryption is set as a named argument and is None, the enum's zero
    /// value, when omitted.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PropertyTypeAttribute : Attribute
    {
        public Encryption Encryption { get; set; }
    }

    /// <summary>
    /// These values appear in the code shown only as AspectTypeDependencyAttribute arguments.
    /// </summary>
    public enum AspectDependencyAction { None, Order, Require, Conflict, Commute }

    /// <summary>
    /// Any is the zero value; the attribute constructor still requires an explicit position.
    /// </summary>
    public enum AspectDependencyPosition { Any, Before, After }

    /// <summary>
    /// Repeatable on a class, so a class can state one dependency per other aspect type, each given
    /// as an action, a position and that aspect type.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public sealed class AspectTypeDependencyAttribute : Attribute
    {
        public AspectTypeDependencyAttribute(AspectDependencyAction action, AspectDependencyPosition position, Type aspectType)
        {
            Action = action;
            Position = position;
            AspectType = aspectType;
        }
        public AspectDependencyAction Action { get; private set; }
        public AspectDependencyPosition Position { get; private set; }
        public Type AspectType { get; private set; }
    }

    /// <summary>
    /// Logs the calls of the marked repository operation, as <see cref="ZalneZa.Log.LogMethodCallAttribute"/> does.
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class LogAttribute : ZalneZa.Log.LogMethodCallAttribute { }

    /// <summary>
    /// These attributes carry no data; reflection can only test whether they are present on a
    /// target.
    /// </summary>
    [AttributeUsage(AttributeTargets.All)] public sealed class AddDataLoadingInfoAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class AddXmlParsersAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class BIOnAccessContextAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class ContractPublicationAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class DataObjectTransactionSupportAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class DesignScriptAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class IgnorePropertyHandlesAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class IntegrationPropertyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class MethodReturningNewCollectionAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class ObjectCollectionAccessInterceptorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class ObjectCollectionModifyInterceptorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class ObjectCollectionViewInterceptorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class ObjectRawDataAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class ObjectRawDataInterceptorAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class PublicApiAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.All)] public sealed class UserDataAttribute : Attribute { }
}
