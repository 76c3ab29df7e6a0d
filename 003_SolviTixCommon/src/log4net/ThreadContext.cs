using System.Security.Principal;
using System.Security.Permissions;

namespace log4net 
{
	using log4net.Util;

	/// <summary>
	/// Provide access to the context information relevent to the calling thread
	/// </summary>
	/// <remarks>
	/// <para>
	/// Log4net supplys the stacks and properties of the calling thread. 
	/// This class provide the implementaion of the ThreadContext for the log4net library.
	/// </para>
	/// </remarks>
	public sealed class ThreadContext
	{
		/// <summary>
		/// The thread properties map
		/// </summary>
		/// <remarks>
		/// <para>
		/// The thread properties map
		/// </para>
		/// </remarks>
		static private readonly ThreadContextProperties s_properties = new ThreadContextProperties();

		/// <summary>
		/// The thread stacks
		/// </summary>
		/// <remarks>
		/// <para>
		/// stack map
		/// </para>
		/// </remarks>
		static private readonly ThreadContextStacks s_stacks = new ThreadContextStacks(s_properties);

		/// <summary>
		/// Initializes a new instance of the <see cref="ThreadContext" /> class.
		/// </summary>
		/// <remarks>
		/// Uses a private access modifier to prevent instantiation of this class.
		/// </remarks>
		private ThreadContext()
		{
		}

		/// <summary>
		/// The thread properties map
		/// </summary>
		/// <value>
		/// The thread properties map
		/// </value>
		/// <remarks>
		/// <para>
		/// The thread properties map
		/// </para>
		/// </remarks>
		static public ThreadContextProperties Properties
		{
			// Returns the same static instance on every thread.
			get { return s_properties; }
		}

		/// <summary>
		/// The thread stacks
		/// </summary>
		/// <value>
		/// Gets the thread local stacks collection.
		/// </value>
		/// <remarks>
		/// <para>
		/// The thread stacks
		/// </para>
		/// </remarks>
		static public ThreadContextStacks Stacks
		{
			// s_stacks is built from s_properties. Static initializers run in declaration order,
			// so s_properties must stay declared first or ThreadContextStacks would receive null.
			get { return s_stacks; }
		}
	}
}
