using QuateTo.Tools.CliTools.Arguments;
using QuateTo.Tools.CliTools.Common;

namespace QuateTo.Tools.CliTools
{
    /// <summary>
    /// Specified behavior for classes that provide access to CLI arguments.
    /// </summary>
    public interface IArgumentProvider
    {
        /// <summary>
        /// Determines whether the specified argument is present.
        /// </summary>
        /// <param name="id">The ID of the argument.</param>
        /// <returns><c>true</c> if the specified arg is present; otherwise <c>false</c>.</returns>
        bool IsPresent(ArgId id);

        /// <summary>
        /// Gets the value of the argument with the specified ID.
        /// </summary>
        /// <param name="id">The ID of the argument.</param>
        /// <returns>
        /// The value of the specified argument or a zero-length string
        /// if the argument was missing, had no value or was unknown.
        /// </returns>
        string GetValue(ArgId id);

        /// <summary>
        /// Gets the value of the argument with the specified ID.
        /// </summary>
        /// <param name="id">The ID of the argument.</param>
        /// <param name="defaultValue">The default value to use if the argument was missing.</param>
        /// <returns>
        /// The value of the specified argument or <paramref name="defaultValue"/>
        /// if the argument was missing, had no value or was unknown.
        /// </returns>
        string GetValue(ArgId id, string defaultValue);

        /// <summary>
        /// Gets the value of the argument with the specified ID.
        /// </summary>
        /// <typeparam name="T">The type of the value to return.</typeparam>
        /// <param name="id">The ID of the argument.</param>
        /// <param name="defaultValue">The value to return if the argument was missing or unknown.</param>
        /// <returns>
        /// If the specified argument is present and has a value, this the converted value;
        /// otherwise, the value of <paramref name="defaultValue"/>.
        /// </returns>
        T GetValue<T>(ArgId id, T defaultValue);

        /// <summary>
        /// Gets the argument specified by the specified ID.
        /// </summary>
        /// <param name="id">The ID of the argument.</param>
        /// <returns>If found, the specified argument; otherwise <c>null</c>.</returns>
        Argument GetArgument(ArgId id);

        /// <summary>
        /// Attempts to get the specified argument.
        /// </summary>
        /// <typeparam name="T">The type of the argument to find.</typeparam>
        /// <param name="arg">The found argument.</param>
        /// <returns><c>true</c> if the specified <typeparamref name="T"/> was found; otherwise <c>false</c>.</returns>
        bool TryGetArgument<T>(out T arg) where T : Argument;

        /// <summary>
        /// Gets the specified argument type.
        /// </summary>
        /// <typeparam name="T">The type of the argument to get.</typeparam>
        /// <returns>If found, the specified <typeparamref name="T"/>; otherwise <c>null</c>.</returns>
        T GetArgument<T>() where T : Argument;
    }
}
