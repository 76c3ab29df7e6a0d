/*
 * Loads and saves the service instances kept in an XML service configuration file and gives
 * indexed access to them. The parameterless Load picks the file next to the web application or
 * executable, and requires each instance to reference an existing farm and at least one instance
 * to exist. Load(ApplicationDescriptor) finds the file through registry paths for the service's
 * realm and skips both checks. Both overloads end in the private Load, which creates each instance
 * through the factory and appends it with this collection as parent. Save validates every
 * instance, rebuilds the XML and overwrites the file chosen by the last load.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.Hosting;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Utils;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using Microsoft.Win32;


namespace ZalneZa.Common.Services
{

#region ServiceInstances
public sealed class ServiceInstances : IEnumerable<ServiceInstance>
{
///////////////////////////////////////////////////////////////////////////
// Constants
///////////////////////////////////////////////////////////////////////////
#region Constants
private const Int32 Version = 1;

/// <summary>
/// Root and container element names, written by Save and required by Load.
/// </summary>
private const String NodeRoot = "ServiceConfiguration";
private const String NodeInstances = "Instances";
#endregion Constants
///////////////////////////////////////////////////////////////////////////
// Fields
///////////////////////////////////////////////////////////////////////////
#region Fields
private Farms _farms;
/// <summary>
/// Add calls this with the next free identity; Load calls it with -1 and lets the instance read its
/// own data.
/// </summary>
private Func<Int32, ServiceInstance> _instanceFactory;
private List<ServiceInstance> _instances;

/// <summary>
/// Path chosen by the last Load; Save writes back to it and LocationPath derives from it.
/// </summary>
private String _file;
#endregion Fields
///////////////////////////////////////////////////////////////////////////
// Constructor
///////////////////////////////////////////////////////////////////////////
#region Constructor
internal ServiceInstances(Farms farms, Func<Int32, ServiceInstance> instanceFactory)
{
ArgumentValidator.IsNotNull("farms", farms);

_farms = farms;
_instances = new List<ServiceInstance>();

// Provide default Factory method if not specified.
_instanceFactory = instanceFactory ?? (identity => new ServiceInstance(identity));
}
#endregion Constructor
///////////////////////////////////////////////////////////////////////////
// Public
///////////////////////////////////////////////////////////////////////////
#region Public
public ApplicationDescriptor Type
{
get; private set;
}

public String LocationPath
{
get {
// Path.GetDirectoryName returns null while no file has been chosen yet.
return Path.GetDirectoryName(_file);
}
}
#region Collection
public Int32 Count => _instances.Count;

public ServiceInstance this[Int32 identity]
{
get {
// Verify input
ArgumentValidator.IsGreaterThan("identity", identity, 0);

// Returns null when no instance has this identity.
return _instances.FirstOrDefault(i => i.Identity == identity);
}
}
public ServiceInstance this[ObjectId id]
{
get {
// Verify input
ArgumentValidator.IsNotNull("id", id);

return _instances.FirstOrDefault(i => i.Id == id);
}
}
#endregion Collection

public ServiceInstance Add()
{
// The new identity is one above the current maximum, so gaps are not reused: with identities 1 and
// 3 the new instance gets 4, and an empty list starts at 1.
var identity = (_instances.Count > 0 ? _instances.Max(i => i.Identity) : 0) + 1;
var instance = _instanceFactory(identity);
instance.Parent = this;

_instances.Add(instance);

return instance;
}
public void Remove(Int32 identity)
{
// Verify input
ArgumentValidator.IsGreaterThan("identity", identity, 0);

// Removing an unknown identity does nothing.
ServiceInstance instance = this[identity];
if(instance != null) {
_instances.Remove(instance);
}
}

public void Save()
{
// Validate all service instances before save
foreach(var i in _instances) {
// Validation runs outside the try, so its exceptions reach the caller unwrapped and nothing is
// written when any instance is invalid.
i.Validate();
}

try {
var builder = new XmlBuilder(NodeRoot, Version);
builder.BeginElement(NodeInstances);

foreach(ServiceInstance instance in _instances) {
instance.Save(builder);
}

builder.EndElement();

// Up to 10 attempts 100 ms apart while the file is locked; if all 10 fail with IOException, the
// last one is rethrown and reported as a save failure.
for(Int32 i = 0; i < 10; i++) {
try {
// Passing false overwrites the whole file rather than appending to it.
using(var writer = new StreamWriter(_file, false)) {
writer.Write(builder.Result);
}
break;
} catch(IOException) {
if(i == 9) {
throw;
}
// Retry...
Thread.Sleep(100);
}
}
} catch(Exception ex) {
// Any failure while building or writing, including the final IOException, is wrapped together with
// the file path.
throw new FrameworkConfigurationException(GetType(), ex, "Failed to save service configuration to '{0}'", _file);
}
}
#region IEnumerable<ServiceInstance> implementation
IEnumerator IEnumerable.GetEnumerator()
{
return GetEnumerator();
}
public IEnumerator<ServiceInstance> GetEnumerator()
{
return _instances.GetEnumerator();
}
#endregion IEnumerable<ServiceInstance> implementation
#endregion Public
///////////////////////////////////////////////////////////////////////////
// Internal
///////////////////////////////////////////////////////////////////////////
#region Internal
internal void Load()
{
// Cleared because this overload is not tied to an ApplicationDescriptor.
Type = null;

if(HostingEnvironment.IsHosted) {
// Hosted in web process
_file = $"{HttpRuntime.AppDomainAppPath}\\web.service.config";
} else {
// Hosted in win service or win exe process.
var exe = PathUtils.ExecutableFullName;

// For example, an executable at C:\svc\Host.exe gives C:\svc\Host.config.
_file = $"{Path.GetDirectoryName(exe)}\\{Path.GetFileNameWithoutExtension(exe)}.config";
}

Load(true);
}

internal Boolean Load(ApplicationDescriptor service)
{
ArgumentValidator.IsNotNull("service", service);

// Remember service.
Type = service;
// Load current service root path.
String path = null;
// Reads the values stored under the realm's subkey in HKLM; an empty result returns false below.
var list = RegistryHelper.GetValues<String>(
RegistryHive.LocalMachine,
String.Format("{0}\\{1}", "SOFTWARE\\Dorveren\\BI\\Services", service.Realm.NormalizedName),
true
);
if(list.Count > 0) {
var pathManager = list.FirstOrDefault(e => e.Item1 == "Manager.Path")?.Item2;
var pathWorker = list.FirstOrDefault(e => e.Item1 == "Worker.Path")?.Item2;
// Both null?
if(String.IsNullOrEmpty(pathManager) && String.IsNullOrEmpty(pathWorker)) {
throw new FrameworkConfigurationException(GetType(),
"Configuration files location for {0} realm is unknown. Missing or corrupt registry key.",
service.Realm, _file
);
}

// A Manager descriptor uses Manager.Path and any other type uses Worker.Path; a missing path for
// the chosen type returns false, while both paths missing throws above.
path = (service.Type == ApplicationType.Manager) ? pathManager : pathWorker;
if(String.IsNullOrEmpty(path)) {
// It's OK. This server in the farm just does not have Manager or Worker component as Web service.
return false;
}
} else {
// Registry key not exists.
return false;
}

// Guess configuration file full path.
if(service.ProcessNames == null || !service.ProcessNames.Any()) {
// Broken registry key or something.
_file = $"{path}\\web.service.config";
} else if(service.ProcessNames.Count() == 1) {
_file = $"{path}\\{service.ProcessNames.First()}.config";
} else if(service.ProcessNames.Count() == 2) {
// The first name is preferred and the second is the fallback when that file is missing; with names
// A and B under path P, this tries P\A.config and then P\B.config.
_file = $"{path}\\{service.ProcessNames.ElementAt(0)}.config";
if(!File.Exists(_file)) {
// Try backup.
_file = $"{path}\\{service.ProcessNames.ElementAt(1)}.config";
}
}

// Passing false skips the farm check and accepts a file with no instances.
Load(false);

return true;
}
#endregion Internal
///////////////////////////////////////////////////////////////////////////
// Private
///////////////////////////////////////////////////////////////////////////
#region Private
private void Load(Boolean checkFarmExistence)
{
if(String.IsNullOrEmpty(_file)) {
throw new FrameworkConfigurationException(GetType(), "Service configuration file location cannot be determined.");
}
if(!File.Exists(_file)) {
throw new FrameworkConfigurationException(GetType(), "Service configuration file not found at '{0}'", _file);
}
try {
using(var reader = new StreamReader(_file)) {
var loader = new XmlLoader(reader.ReadToEnd(), true);
// Only files with CustomVersion above 1 are refused; versions up to 1 are read as they are.
if(loader.CustomVersion > Version) {
// We do not migrate from higher version.
throw new FrameworkConfigurationException(GetType(), "Service configuration file version is too new.");
}
if(!loader.IsAtNode(NodeRoot)) {
throw new FrameworkConfigurationException(GetType(), "Service configuration file '{0}' has wrong format.", _file);
}
if(!loader.SelectElement(NodeInstances)) {
throw new FrameworkConfigurationException(GetType(), "Service configuration file '{0}' has wrong format.", _file);
}
loader.ForEachChildElement(() => {
// Instantiate new service instance and try to load it.
var instance = _instanceFactory.Invoke(-1);

instance.Load(loader, _farms, _file);

// The farm check applies only when checkFarmExistence is true, and the first failing instance
// aborts the whole load.
if(instance.Farm == null && checkFarmExistence) {
// Farm not found.
throw new FrameworkConfigurationException(GetType(), "Service instance {0} refers to not existing farm.", instance.Identity);
}

instance.Parent = this;
_instances.Add(instance);
});
// End Instances.
loader.UnselectElement();
}
} catch(FrameworkConfigurationException) {
// Pass the message to upper levels.
throw;
} catch(Exception ex) {
// Other failures, such as XML or IO errors, are wrapped together with the file path.
throw new FrameworkConfigurationException(GetType(), ex, "Cannot read service configuration file '{0}'.", _file);
}

if(checkFarmExistence && _instances.Count == 0) {
// No <Instance> element, or in case of corruption no valid <Instance> element.
throw new FrameworkConfigurationException(GetType(), "There is no service instance in the service configuration file '{0}'.", _file);
}
}
#endregion Private
}
#endregion ServiceInstances

}
