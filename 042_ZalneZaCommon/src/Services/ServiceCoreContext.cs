/*
 * Provides a process-wide singleton that holds the service settings, a per-thread caller id, and
 * the message extenders and operation aspects used by the framework's inspectors and behaviors. A
 * derived class constructs the single instance, and static members then read from it until Close
 * clears it. The context registers itself first as both extender and aspect. On the client it
 * writes an Operation header carrying the local service instance id. On the server it reads that
 * header into the current thread's caller id and clears the id after each operation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;
using System.ServiceProcess;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using System.Xml;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Services;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Xml;


namespace ZalneZa.Common.Services
{
#region ServiceCoreContext
public abstract class ServiceCoreContext : IFrameworkMessageExtender, IFrameworkOperationAspects
{

#region Operations
/// <summary>
/// Holds the id of the caller whose request the current thread is serving; each thread keeps its
/// own value, so concurrent requests on different threads never see each other's ids.
/// </summary>
public sealed class CallerDescriptor
{

#region Fields
private class CallerData
{
///////////////////////////////////////////////////////////////////////////
// Public
///////////////////////////////////////////////////////////////////////////
#region Public
public ObjectId InstanceId { get; set; }
#endregion Public
}

/// <summary>
/// One slot per thread; it stays null on a thread until InstanceId is first assigned there.
/// </summary>
private ThreadLocal<CallerData> _callerContext;
#endregion Fields
///////////////////////////////////////////////////////////////////////////
// Public
///////////////////////////////////////////////////////////////////////////
#region Public
public ObjectId InstanceId
{
get {
if(_callerContext.Value == null) return null;
return _callerContext.Value.InstanceId;
}
internal set {
// Each assignment replaces the thread's holder, so assigning null also makes the getter return
// null.
_callerContext.Value = new CallerData { InstanceId = value };
}
}
#endregion Public
///////////////////////////////////////////////////////////////////////////
// Internal
///////////////////////////////////////////////////////////////////////////
#region Internal
internal CallerDescriptor()
{
_callerContext = new ThreadLocal<CallerData>();
}
#endregion Internal
}
#endregion Operations

#region Fields
private ServiceSettings _settings;
private DateTime _startupTime;
private CallerDescriptor _caller;
/// <summary>
/// Kept in registration order with the context itself first; changes happen under _sync.
/// </summary>
private List<IFrameworkMessageExtender> _extenders;
private List<IFrameworkOperationAspects> _aspects;

private static readonly object _sync = new object();
#endregion Fields
///////////////////////////////////////////////////////////////////////////
// Protected
///////////////////////////////////////////////////////////////////////////
#region Protected
protected ServiceCoreContext(ServiceSettings settings)
{
// Ensure singleton.
if(Instance != null) {
// Only one context may exist at a time; Close must run before another derived instance can be
// constructed.
throw new InvalidOperationException(
"Cannot instantiate another primary instance. This is a singleton!"
);
}

// Published before the fields below are assigned.
Instance = this;

_settings = settings;
_caller = new CallerDescriptor();
_extenders = new List<IFrameworkMessageExtender>();
_extenders.Add(this);
_aspects = new List<IFrameworkOperationAspects>();
_aspects.Add(this);
}
protected static ServiceCoreContext Instance { get; private set; }

/// <summary>
/// The base returns null, so Service&lt;T&gt; falls back and WriteRequestCustomHeader needs an
/// override that returns an IServiceFactory.
/// </summary>
protected virtual T GetService<T>() where T : class
{
return default(T);
}
protected virtual void OnClosing()
{
}
#endregion Protected
///////////////////////////////////////////////////////////////////////////
// Public
///////////////////////////////////////////////////////////////////////////
#region Public
public static bool IsValid => (Instance != null);
/// <summary>
/// These static accessors dereference Instance, so they throw NullReferenceException before
/// construction or after Close; IsValid lets callers check first.
/// </summary>
public static ServiceSettings Settings => Instance._settings;
public static DateTime StartupTime {
get {
return Instance._startupTime;
}
protected set {
Instance._startupTime = value;
}
}
public static CallerDescriptor Caller => Instance._caller;

public static void RegisterMessageExtender(IFrameworkMessageExtender extender)
{

lock(_sync) {
// Duplicates are found by reference, so registering the same object twice throws with code 3,
// while distinct objects that are equal are accepted.
if(Instance._extenders.Any(e => ReferenceEquals(e, extender)))
throw new CommonException(typeof(ServiceCoreContext), 3, "Message extender is already registered.");

Instance._extenders.Add(extender);
}
}
public static void UnregisterMessageExtender(IFrameworkMessageExtender extender)
{
lock(_sync) {
// Removing an extender that is not registered does nothing.
Instance._extenders.Remove(extender);
}
}
public static void RegisterOperationAspects(IFrameworkOperationAspects aspect)
{
lock(_sync) {
if(Instance._aspects.Any(e => ReferenceEquals(e, aspect)))
throw new CommonException(typeof(ServiceCoreContext), 3, "Operation aspect is already registered.");

Instance._aspects.Add(aspect);
}
}
public static void UnregisterOperationAspects(IFrameworkOperationAspects aspect)
{
lock(_sync) {
Instance._aspects.Remove(aspect);
}
}

public static FrameworkBehavior CreateFrameworkBehavior(FrameworkBehaviorParameters parameters)
{
// Stores the current context on the passed parameters so the behavior can reach the extenders and
// aspects.
parameters.ServiceContext = Instance;

return new FrameworkBehavior(parameters);
}
public static T Service<T>() where T : class
{
// A non-null result from the derived override wins; otherwise the result of
// TypedServiceProvider.AssertServiceNotSupported is returned.
var instance = Instance.GetService<T>();
if(instance != null) {
return instance;
}

return TypedServiceProvider.AssertServiceNotSupported<T>();
}

public static void Close()
{
// Runs the derived shutdown hook before clearing the singleton, after which a new context can be
// constructed.
Instance.OnClosing();
Instance = null;
}
#endregion Public
///////////////////////////////////////////////////////////////////////////
// Internal
///////////////////////////////////////////////////////////////////////////
#region Internal
internal IEnumerable<IFrameworkMessageExtender> MessageExtenders => Instance._extenders;
internal IEnumerable<IFrameworkOperationAspects> OperationAspects => Instance._aspects;

internal IClientMessageInspector CreateClientInspector(FrameworkBehaviorParameters parameters)
{
parameters.ServiceContext = Instance;

return new FrameworkMessageInspector(parameters);
}
internal IDispatchMessageInspector CreateServerInspector(FrameworkBehaviorParameters parameters)
{
parameters.ServiceContext = Instance;

return new FrameworkMessageInspector(parameters);
}
#endregion Internal

#region IFrameworkMessageExtender
bool IFrameworkMessageExtender.AppliesTo(FrameworkBehaviorParameters parameters)
{
// We poses own impl. so extender is always applicable.
return true;
}
object IFrameworkMessageExtender.GetMessageContext(FrameworkBehaviorParameters parameters)
{
// We do not extend message context. Just return null.
return null;
}

void IFrameworkMessageExtender.ReadRequestCustomHeader(XmlLoader loader, FrameworkBehaviorParameters parameters)
{
if(!loader.SelectElement("Operation")) {
throw new FrameworkCommunicationException(GetType(), "BI message header does not contain operation context.");
}

// The callback stores the parsed id in the current thread's caller slot; the request is rejected
// when the attribute is missing or the stored id is null, and the element is unselected only on
// success.
if(!loader.ReadAttribute<ObjectId>("Instance", value => {
_caller.InstanceId = value;
}) || _caller.InstanceId == null) {
throw new FrameworkCommunicationException(GetType(), "BI message header does not contain operation context.");
}

loader.UnselectElement();
}
void IFrameworkMessageExtender.WriteResponseCustomHeader(XmlDictionaryWriter writer, FrameworkBehaviorParameters parameters, object messageContext)
{
// Empty for us.
}
void IFrameworkMessageExtender.ReadResponseCustomHeader(XmlLoader loader, FrameworkBehaviorParameters parameters)
{
// Empty for us.
}
void IFrameworkMessageExtender.WriteRequestCustomHeader(XmlDictionaryWriter writer, FrameworkBehaviorParameters parameters, object messageContext)
{
writer.WriteStartElement("Operation");

// When the service instance id is null, ObjectId.Empty's string form is sent instead.
var instanceId = GetService<IServiceFactory>().ServiceInstanceId;
writer.WriteAttributeString("Instance", instanceId != null ? instanceId.ToString() : ObjectId.Empty.ToString());

writer.WriteEndElement(); // Operation
}
#endregion IFrameworkMessageExtender
#region IFrameworkOperationAspects
void IFrameworkOperationAspects.BeforeServerOperation(FrameworkBehaviorParameters parameters)
{
// Empty for us.
}
void IFrameworkOperationAspects.AfterServerOperation(FrameworkBehaviorParameters parameters)
{
// Clears the thread's caller id so a later request handled on the same thread does not see the
// previous caller.
_caller.InstanceId = null;
}
void IFrameworkOperationAspects.BeforeClientOperation(FrameworkBehaviorParameters parameters)
{
// Empty for us.
}
void IFrameworkOperationAspects.AfterClientOperation(FrameworkBehaviorParameters parameters)
{
// Empty for us.
}
#endregion IFrameworkOperationAspects
}
#endregion ServiceCoreContext

}
