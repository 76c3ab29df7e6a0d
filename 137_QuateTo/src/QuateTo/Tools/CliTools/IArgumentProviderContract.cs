#region using

using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;

#endregion

namespace QuateTo.Tools.CliTools
{
    /// <summary>
    /// IArgumentProvider contract
    /// </summary>
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability", "CA1501:AvoidExcessiveInheritance",
        Justification = "Code Contract requires this relationship"), System.Diagnostics.CodeAnalysis.SuppressMessage(
        "Microsoft.Design", "CA1063:ImplementIDisposableCorrectly",
        Justification = "Code Contract does not require IDisposable implementation")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Design", "CA1053:StaticHolderTypesShouldNotHaveConstructors",
        Justification = "Code Contract requires this constructor for implicit instantiation"),
    System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability",
        "CA1505:AvoidUnmaintainableCode", Justification = "This class is Code Contract")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Maintainability",
        "CA1506:AvoidExcessiveClassCoupling",
        Justification = "Design interface contract requires this relationship between classes and interfaces")]
    [System.Diagnostics.CodeAnalysis.SuppressMessage("Microsoft.Naming", "CA1720:IdentifiersShouldNotContainTypeNames")]
    internal abstract class IArgumentProviderContract : IArgumentProvider
    {
        /// <summary>
        /// Gets the arg.
        /// </summary>
        /// <value>The arg.</value>
        public Argument GetArgument(ArgId id)
        {
            // Contract bodies only declare the interface's shape; their return values are
            // placeholders and are never meant as real results.
            return null;
        }

        /// <summary>
        /// Returns the string representation of the parameter's value, based on the [string] TypeConverter of the argument properties
        /// </summary>
        /// <param name="id">Argument ID to look for</param>
        /// <returns>Argument's value or <c>null</c></returns>
        public string GetValue(ArgId id)
        {
            // Placeholder return; the contract class is abstract and is not instantiated directly.
            return null;
        }

        /// <summary>
        /// Returns the string representation of the parameter's value, based on the [string] TypeConverter of the argument properties
        /// </summary>
        /// <param name="id">Argument ID to look for</param>
        /// <param name="defaultValue">Default value for argument value</param>
        /// <returns>Argument's value</returns>
        public string GetValue(ArgId id, string defaultValue)
        {
            // Placeholder return; the default value is not used by the contract.
            return null;
        }

        /// <summary>
        /// Returns the typed representation of the parameter's value, based on the Type information (.Net machinery)
        /// </summary>
        /// <typeparam name="T">Data type the input value must be converted to</typeparam>
        /// <param name="id">The of the input argument</param>
        /// <param name="defaultValue">Default value for argument value</param>
        /// <returns>Typed value of the argument</returns>
        public T GetValue<T>(ArgId id, T defaultValue)
        {
            // Placeholder return for the generic getter.
            return default(T);
        }

        /// <summary>
        /// Determines whether the specified id is present; otherwise <c>false</c>.
        /// </summary>
        /// <param name="id">The id.</param>
        /// <returns>
        /// 	<c>true</c> if the specified id is present; otherwise, <c>false</c>.
        /// </returns>
        public bool IsPresent(ArgId id)
        {
            // Placeholder return; presence checks belong to the concrete provider.
            return false;
        }

        /// <summary>
        /// Returns an argument of a given type based on it's ID
        /// When the ID is not found, it throws <see cref="ArgumentException"/>
        /// </summary>
        /// <typeparam name="T">Conforming instance of the <see cref="Argument"/> object</typeparam>
        /// <returns>
        /// Instance of the argument with the given ID
        /// </returns>
        public abstract T GetArgument<T>() where T : Argument;

        /// <summary>
        /// Tries to return an argument of a given type based on it's ID
        /// When the ID is not found, the method returns false and the out parameter is NULL
        /// </summary>
        /// <typeparam name="T">Conforming instance of the <see cref="Argument"/> object</typeparam>
        /// <param name="arg">Instance of the <see cref="Argument"/> based type (out parameter)</param>
        /// <returns>
        /// 	<c>true</c> if argument Id found, <c>false</c> otherwise. 
        /// </returns>
        public abstract bool TryGetArgument<T>(out T arg) where T : Argument;
    }
}
