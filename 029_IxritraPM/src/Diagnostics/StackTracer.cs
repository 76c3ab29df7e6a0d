using System;
using System.Diagnostics;
using System.Reflection;
using System.Text;

namespace Ixritra.PM.Diagnostics
{
	/// <summary>
	/// The call stack of the caller, with a search for the first frame outside
	/// the given types (the tracing classes), so that traces name the code that traced.
	/// </summary>
	public class StackTracer : StackTrace
	{
		/// <summary>
		/// Takes the stack of the method that creates the tracer.
		/// </summary>
		/// <param name="needFileInfo">true to read file names and line numbers.</param>
		public StackTracer(bool needFileInfo) : base(1, needFileInfo)
		{
		}

		/// <summary>
		/// Returns the index of the first frame whose declaring type's full name starts with
		/// none of the given names, or -1 when every frame matches.
		/// </summary>
		public int FindFirstNonMatchingStackFrameIndex(string[] namesToSkip)
		{
			for(int i = 0; i < FrameCount; i++)
			{
				MethodBase method = GetFrame(i).GetMethod();
				string typeName = (method == null || method.DeclaringType == null) ? string.Empty : method.DeclaringType.FullName;
				bool matches = false;
				foreach(string name in namesToSkip)
				{
					if(typeName.StartsWith(name, StringComparison.Ordinal))
					{
						matches = true;
						break;
					}
				}
				if(!matches)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// The frames of the tracer from the given index on, one "at" line each.
		/// </summary>
		public static string GetStackTraceString(StackTracer tracer, int startFrameIndex)
		{
			StringBuilder result = new StringBuilder();
			for(int i = System.Math.Max(startFrameIndex, 0); i < tracer.FrameCount; i++)
			{
				StackFrame frame = tracer.GetFrame(i);
				MethodBase method = frame.GetMethod();
				result.Append("   at ");
				if(method != null)
				{
					if(method.DeclaringType != null)
					{
						result.Append(method.DeclaringType.FullName).Append('.');
					}
					result.Append(method.Name);
				}
				string fileName = frame.GetFileName();
				if(fileName != null)
				{
					result.Append(" in ").Append(fileName).Append(":line ").Append(frame.GetFileLineNumber());
				}
				result.Append("\r\n");
			}
			return result.ToString();
		}
	}
}
