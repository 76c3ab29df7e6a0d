/*
 * Builds the runtime settings of a service process from command-line arguments and the
 * configuration files. The argument-parsing constructor reads the run mode, log mode, pipeline
 * name and instance identity. It then loads farms and service instances and selects the instance
 * to run as. The three-value constructor takes these settings directly, and saving through
 * IServiceSettingsUpdater writes farms first, then instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalneZa.Common.Exceptions;
using ZalneZa.Common.Extenders;
using ZalneZa.Common.Validation;


namespace ZalneZa.Common.Services
{

#region ServiceSettings
public sealed class ServiceSettings : IServiceSettingsUpdater
{
///////////////////////////////////////////////////////////////////////////
// Constants
///////////////////////////////////////////////////////////////////////////
#region Constants
// Command line constants.
public const String StopConsoleCommand = "stop";
/// <summary>
/// Keys are matched after trimming, stripping leading dashes and lowercasing, so
/// "--Run-Mode=Console" matches RunModeArgument.
/// </summary>
public const String RunModeArgument = "run-mode";
public const String LogModeArgument = "log-mode";
public const String IdentityArgument = "identity";
public const String AnonymousPipelineArgument = "pipeline";
#endregion Constants
///////////////////////////////////////////////////////////////////////////
// Fields
///////////////////////////////////////////////////////////////////////////
#region Fields
private Farms _farms;
private ServiceInstances _instances;
#endregion Fields
///////////////////////////////////////////////////////////////////////////
// Constructor
///////////////////////////////////////////////////////////////////////////
#region Constructor
public ServiceSettings(IEnumerable<String> args) : this(args, id => new ServiceInstance(id))
{
}
public ServiceSettings(IEnumerable<String> args, Func<Int32, ServiceInstance> instanceFactory)
{
// Verify input.
ArgumentValidator.IsNotNull("instanceFactory", instanceFactory);

// Init. default values.
var iid = -1;

// These defaults remain when an argument is absent; SafeParse falls back to the same values when
// parsing fails.
RunMode = ApplicationMode.Service;
LogMode = LogMode.Service;

// Parse arguments.
if(args != null) {
foreach(var entry in args) {
// The split is made only at the first '=', so values may contain '='; an entry like "identity="
// yields one part and is ignored.
var parts = entry.Split(new String[]{"="}, 2, StringSplitOptions.RemoveEmptyEntries);

// Process only valid key/value pairs.
if(parts.Length == 2) {
var key = parts[0].Trim().TrimStart('-').ToLower();
var val = parts[1].Trim();

// Switch by argument name.
switch(key) {
case RunModeArgument:
RunMode = val.SafeParse<ApplicationMode>(ApplicationMode.Service);
break;
case LogModeArgument:
LogMode = val.SafeParse<LogMode>(LogMode.Service);
break;
case AnonymousPipelineArgument:
AnonymousPipeline = val;
break;
case IdentityArgument:
// Take only valid identity.
if(!Int32.TryParse(val, out iid) || iid <= 0) {
iid = -1;
}
break;
}
}
}
}

// Load Configuration.
_farms = new Farms();
// Farms are loaded first because loading the instances checks each instance's farm against them.
_farms.Load();

_instances = new ServiceInstances(_farms, instanceFactory);
_instances.Load();

// Without an identity the process runs only when exactly one instance exists; _instances.Load has
// already thrown if there are none, so First below finds one.
if(iid == -1 && _instances.Count > 1) {
throw new FrameworkConfigurationException(GetType(), "Service instance identity not specified while there are multiple instances configured. You must specify the service identity.");
}

// Get service instance.
ServiceInstance = iid == -1 ? _instances.First() : _instances[iid];
// The identity indexer returns null for an unknown identity, which is reported here.
if(ServiceInstance == null) {
throw new FrameworkConfigurationException(GetType(), "Service instance identity {0} is not present in the service configuration file.", iid);
}
}

public ServiceSettings(ApplicationMode runMode, LogMode logMode, ServiceInstance instance)
{
// Only these three values are set; no arguments or configuration files are read.
RunMode = runMode;
LogMode = logMode;
ServiceInstance = instance;
}
#endregion Constructor
///////////////////////////////////////////////////////////////////////////
// Public
///////////////////////////////////////////////////////////////////////////
#region Public
public ApplicationMode RunMode { get; private set; }
public LogMode LogMode { get; private set; }

public IServiceInstance ServiceInstance { get; private set; }
public String AnonymousPipeline { get; private set; }
#endregion Public
///////////////////////////////////////////////////////////////////////////
// Update
///////////////////////////////////////////////////////////////////////////
#region Update
void IServiceSettingsUpdater.Save()
{
_farms.Save();
_instances.Save();
}
#endregion Update

}
#endregion ServiceSettings

}
