using System;
using ZalneZa.Common.Utils;
using PostSharp.Aspects;

namespace ZalneZa.Log
{
  /// <summary>
  /// An aspect used to log methods.
  /// </summary>
  [Serializable]
  [AttributeUsage(AttributeTargets.Constructor | AttributeTargets.Method | AttributeTargets.Property)]
  public class LogMethodCallAttribute : OnMethodBoundaryAspect
  {
    /// <summary>
    /// Entry and success messages pass LogLevel.Debug directly, so this constant is not read by the
    /// methods shown.
    /// </summary>
    private const LogLevel FunctionLogLevel = LogLevel.Debug;

    /// <summary>
    /// This method is invoked when execution enters method.
    /// </summary>
    /// <param name="args">The args.</param>
    public override void OnEntry(MethodExecutionArgs args)
    {
      // With no log client instance registered, the aspect logs nothing and the woven method runs
      // as usual.
      if (LogClientBase.Instance == null) return;

      // The message is passed as a lambda so that the parameter text is built only if the client
      // evaluates it, for example when Debug is enabled.
      LogClientBase.Instance.Log(
        args.Instance != null ? args.Instance.GetType() : args.Method.DeclaringType,
        LogLevel.Debug,
        EntryType.General,
        50,
        null,
        () => CreateEnterMessage(args));
    }

    /// <summary>
    /// This method is invoked when execution of method has completed succesfully. 
    /// </summary>
    /// <param name="args">The args.</param>
    public override void OnSuccess(MethodExecutionArgs args)
    {
      if (LogClientBase.Instance == null) return;

      // The 51 here pairs with the 50 on entry, so entry and exit records carry different numeric
      // ids.
      LogClientBase.Instance.Log(
        args.Instance != null ? args.Instance.GetType() : args.Method.DeclaringType,
        LogLevel.Debug,
        EntryType.General,
        51,
        null,
        () => CreateLeaveMessage(args));
    }

    /// <summary>
    /// This method is invoked when execution of method has terminated due exception. 
    /// </summary>
    /// <param name="args">The args.</param>
    public override void OnException(MethodExecutionArgs args)
    {
      if (LogClientBase.Instance == null) return;
      // CommonException is left to be logged by whoever handles it, so one failure is not logged
      // again at every method it passes through.
      if (args.Exception is ZalneZa.Common.Exceptions.CommonException) { return; /* Don't log CommonExceptions on function level */ }

      // The aspect does not change FlowBehavior, so the exception still propagates after it is
      // logged.
      LogClientBase.Instance.Error(
        args.Instance != null ? args.Instance.GetType() : args.Method.DeclaringType,
        args.Exception,
        "Exception occurred while executing {0}.",
        args.Method.Name);
    }

    private static string CreateEnterMessage(MethodExecutionArgs descriptor)
    {
      var sb = new System.Text.StringBuilder();
      sb.AppendFormat("Entering function '{0}.{1}': ",
        descriptor.Method.DeclaringType != null ? descriptor.Method.DeclaringType.Name : "<?>",
        descriptor.Method.Name);
      var paramInfos = descriptor.Method.GetParameters();
      for (int i = 0; i < paramInfos.Length; i++)
      {
        // Arguments are matched to parameters by index, so "count = 3, items = 2 item(s)" lists
        // them in declaration order.
        sb.AppendFormat(
          "{0} = {1}",
          paramInfos[i].Name,
          GetValueText(descriptor.Arguments[i]));

        // The separator goes between items only, so a method without parameters ends its message
        // at the colon.
        if (i < paramInfos.Length - 1) sb.Append(", ");
      }

      return sb.ToString();
    }

    private static string CreateLeaveMessage(MethodExecutionArgs descriptor)
    {
      // A constructor's Method is not a MethodInfo, so it takes the branch that logs no return
      // value.
      var methodInfo = descriptor.Method as System.Reflection.MethodInfo;
      if (methodInfo != null && methodInfo.ReturnType != typeof(void))
      {
        return string.Format("Leaving  function '{0}.{1}': return = {2}",
          descriptor.Method.DeclaringType != null ? descriptor.Method.DeclaringType.Name : "<?>",
          descriptor.Method.Name,
          GetValueText(descriptor.ReturnValue));
      }

      return string.Format("Leaving  function '{0}.{1}'",
        descriptor.Method.DeclaringType != null ? descriptor.Method.DeclaringType.Name : "<?>",
        descriptor.Method.Name);
    }

    private static string GetValueText(object value)
    {
      // A null value is shown as empty text, so "x = " can mean either null or an empty string.
      if (value == null) return string.Empty;
      // Arrays and collections are logged by count, not by their contents, which keeps messages
      // short; for example, a 1000-element array is shown as "1000 item(s)".
      if (value is Array) return ((Array)value).Length + " item(s)";
      if (value is System.Collections.ICollection) return ((System.Collections.ICollection)value).Count + " item(s)";
      return value.ToString();
    }
  }

  /// <summary>
  /// An attribute used to log exceptions.
  /// </summary>
  [Serializable]
  [AttributeUsage(AttributeTargets.Method | AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
  public class LogExceptionAttribute : OnExceptionAspect
  {
    /// <summary>
    /// Sets the handled state of the method.
    /// </summary>
    /// <remarks>
    /// When set, the exception is ignored and the method returns the value
    /// held in the MethodExecutionArgs.ReturnValue property.
    /// </remarks>    
    public bool Handle { get; set; }

    /// <summary>
    /// This method is invoked when an exception had occurred in one of methods applied with a given aspect.
    /// </summary>
    /// <param name="args">The args.</param>
    public override void OnException(MethodExecutionArgs args)
    {
      // The default flow rethrows; Handle switches it to Return, which yields args.ReturnValue (by
      // default the type's default value).
      args.FlowBehavior = FlowBehavior.ThrowException;
      if (Handle) args.FlowBehavior = FlowBehavior.Return;

      // FlowBehavior is set before this early return, so Handle applies to CommonException as
      // well, even though that exception is not logged.
      if (args.Exception is ZalneZa.Common.Exceptions.CommonException) { return; /* Don't log CommonExceptions on function level */ }

      var loggingService = LogClientBase.Instance;

      // When no client is registered, only logging is skipped; the chosen flow behavior still
      // applies.
      if (loggingService == null) return;

      var methodInfo = string.Format("{0}.{1}", args.Method.DeclaringType != null ? args.Method.DeclaringType.Name : "<?>", args.Method.Name);

      loggingService.Error(args.Method.DeclaringType, args.Exception, "Exception occurred while executing '{0}'.", methodInfo);

      base.OnException(args);
    }
  }
}
