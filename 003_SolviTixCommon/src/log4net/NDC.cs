using System;
using System.Collections;

namespace log4net 
{
	/// <summary>
	/// The NDC class implements <i>Nested Diagnostic Contexts</i> as 
	/// defined by Neil Harrison in the article "Patterns for Logging 
	/// Diagnostic Messages" part of the book <i>"Pattern Languages
	/// of Program Design 3"</i> edited by Martin et al.
	/// </summary>
	/// <remarks>
	/// <para>
	/// A Nested Diagnostic Context, or NDC in short, is an instrument 
	/// to distinguish interleaved log output from different sources. Log 
	/// output is typically interleaved when a server handles multiple 
	/// clients near-simultaneously.
	/// </para>
	/// <para>
	/// Interleaved log output can still be meaningful if each log entry 
	/// from different contexts had a distinctive stamp. This is where NDCs
	/// come into play.
	/// </para>
	/// <para>
	/// Note that NDCs are managed on a per thread basis. The NDC class
	/// is made up of static methods that operate on the context of the
	/// calling thread.
	/// </para> 
	/// </remarks>
	/// <example>How to use a NDC in a server.
	/// <code lang="C#">
	/// foreach(Socket socket in clients)
	/// {
	///    // send client's socket to the thread which will handle the client
	///    ClientHandler handler = new ClientHandler(socket); 
	/// 
	///    log4net.NDC.Push(socket.RemoteEndPoint + " " + socket.Handle);
	///    log4net.ILog log = log4net.LogManager.GetLogger(typeof(ClientHandler));
	///    log.Info("starting ClientHandler");
	///    new Thread(new ThreadStart(handler.Run)).Start();
	///    log4net.NDC.Pop();  
	/// }
	/// </code>
	/// </example>
	/// <threadsafety static="true" instance="true" />
	public sealed class NDC
	{
		/// <summary>
		/// Name of the thread context stack used by the NDC.
		/// </summary>
		private const string c_NAME = "NDC";

		/// <summary>
		/// Initializes a new instance of the <see cref="NDC" /> class.
		/// </summary>
		/// <remarks>
		/// Uses a private access modifier to prevent instantiation of this class.
		/// </remarks>
		private NDC()
		{
		}

		#region Static Methods

		/// <summary>
		/// The number of messages in the stack
		/// </summary>
		/// <value>
		/// The current number of messages in the stack. That is,
		/// the number of times <see cref="Push"/> has been called
		/// minus the number of times <see cref="Pop"/> has been called.
		/// </value>
		/// <remarks>
		/// <para>
		/// The number of messages in the stack. That is,
		/// the number of times <see cref="Push"/> has been called
		/// minus the number of times <see cref="Pop"/> has been called.
		/// </para>
		/// </remarks>
		static public int Depth 
		{ 
			// Every member uses the same name "NDC", so all of them act on one stack belonging to
			// the calling thread.
			get { return ThreadContext.Stacks[c_NAME].Count; }
		}

		/// <summary>
		/// Clears all the contextual information held on the current thread.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Clears the stack of NDC data held on the current thread.
		/// </para>
		/// </remarks>
		static public void Clear() 
		{
			ThreadContext.Stacks[c_NAME].Clear();
		}

		/// <summary>
		/// Creates a clone of the stack of context information encapsulated
		/// in this instance. The cloned stack is returned as a 
		/// <see cref="Stack"/>.
		/// </summary>
		/// <returns>
		/// A clone of the context info for this thread.
		/// </returns>
		/// <remarks>
		/// <para>
		/// A <see cref="NDC"/> instance is stored in a thread local slot.
		/// Because of pooling of threads, threads other than the one 
		/// that created the context stack may use the same slot. In 
		/// order to generate logging events on such threads it is 
		/// necessary to set the log threads NDC thread local stack to
		/// the clone of the orginating threads context stack. 
		/// </para>
		/// <para>
		/// The <see cref="CloneStack"/> method clones the current thread's 
		/// context stack so that it can be passed across 
		/// different threads in the same AppDomain.
		/// </para>
		/// </remarks>
		static public System.Collections.Stack CloneStack () 
		{
			// Returns whatever InternalStack yields for the calling thread. Passing that to
			// Inherit on another thread makes it that thread's NDC stack.
			return ThreadContext.Stacks[c_NAME].InternalStack;
		}

		/// <summary>
		/// Merges the stack passed as parameter in the stack of the
		/// current thread.
		/// </summary>
		/// <param name="stack">The stack to inherit.</param>
		/// <remarks>
		/// <para>
		/// The <see cref="Inherit"/> method should be called at the beginning of a thread's
		/// execution to imbue the new thread's context with its parent 
		/// thread's settings.
		/// </para>
		/// </remarks>
		static public void Inherit (System.Collections.Stack stack) 
		{
			// Sets the given stack as the calling thread's InternalStack. Call it at the start of
			// the thread, before that thread pushes contexts of its own.
			ThreadContext.Stacks[c_NAME].InternalStack = stack;
		}
	
		/// <summary>
		/// Removes the top context from this thread's execution context stack.
		/// </summary>
		/// <returns>The message in the context that was removed from the top of the stack.</returns>
		/// <remarks>
		/// <para>
		/// Remove the top context from the thread context stack.
		/// </para>
		/// </remarks>
		static public string Pop() 
		{
			// Acts only on the calling thread's stack. Each Pop should pair with one earlier Push
			// on the same thread.
			return ThreadContext.Stacks[c_NAME].Pop();
		}

		/// <summary>
		/// Pushes a new context message into this thread's execution context stack.
		/// </summary>
		/// <param name="message">The new context message.</param>
		/// <remarks>
		/// <para>
		/// The message is pushed onto the top of the thread context stack.
		/// </para>
		/// </remarks>
		/// <returns>
		/// An <see cref="IDisposable"/> that can be used to clean up
		/// the NDC stack. It is recommended that this be used inside a using
		/// statement to ensure that stack has the correct value.
		/// </returns>
		static public IDisposable Push(string message)
		{
			// Disposing the returned object undoes this push. Inside a using block, push and pop
			// stay balanced even when an exception leaves the block.
			return ThreadContext.Stacks[c_NAME].Push(message);
		}

		/// <summary>
		/// Kept for compatibility; does nothing.
		/// </summary>
		/// <remarks>
		/// <para>
		/// Use <see cref="Clear"/> to remove the context information held on the current thread.
		/// </para>
		/// </remarks>
		static public void Remove()
		{
		}

		/// <summary>
		/// Forces the stack depth to be at most <paramref name="maxDepth"/>.
		/// </summary>
		/// <param name="maxDepth">The maximum depth of the stack</param>
		/// <remarks>
		/// <para>
		/// Forces the stack depth to be at most <paramref name="maxDepth"/>.
		/// This may truncate the head of the stack. This only affects the
		/// stack in the current thread. Also it does not prevent it from 
		/// growing, it only sets the maximum depth at the time of the 
		/// call.
		/// </para>
		/// <para>
		/// This can be used to return to a known context depth.
		/// </para>
		/// </remarks>
		static public void SetMaxDepth(int maxDepth)
		{ 
			// A negative depth is ignored and the stack is left as it is.
			if (maxDepth < 0)
			{
				return;
			}

			log4net.Util.ThreadContextStack stack = ThreadContext.Stacks[c_NAME];
			// Zero empties the stack in one call instead of popping entry by entry.
			if (maxDepth == 0)
			{
				stack.Clear();
			}
			else
			{
				// Pops from the top, so the earliest pushed entries survive. For example, depth 5
				// with maxDepth 2 pops three times and keeps the first two pushes. A stack already
				// at or below maxDepth is untouched.
				while(stack.Count > maxDepth)
				{
					stack.Pop();
				}
			}
		}
		#endregion Static Methods
	}
}
