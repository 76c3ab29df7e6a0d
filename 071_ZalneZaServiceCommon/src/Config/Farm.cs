/*
 * Holds one farm's configuration: its id, identity mode, security mode and configuration service
 * URLs, read from and written to an XML file through Load and Save. The farm's service list is
 * built lazily from the parent Farms collection the first time Services is read. The Id setter
 * guards assignment: an id can be set only once. Clearing the id unregisters the farm from every
 * service and saves each one.
 */
using ZalneZa.Common;
using ZalneZa.Common.Security;
using ZalneZa.Common.Validation;
using ZalneZa.Common.Xml;
using ZalneZa.Service.Common.Exceptions;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;

namespace ZalneZa.Service.Common.Config
{
  [DebuggerDisplay("{DebuggerDisplay,nq}")]
  public sealed class Farm :
      IFarm
  {
    private const string NodeFarm                       = "Farm";
    private const string AttributeId                    = "Id";
    private const string NodeIdentityMode               = "Mode";
    private const string NodeConfigurationServices      = "ConfigurationServices";
    private const string AttributeSecurity              = "Security";
    private const string NodeConfigurationService       = "ConfigurationService";
    private const string AttributeUrl                   = "Url";

    private readonly Farms      _parent;
    private ObjectId            _id;
    private FarmServices        _services;
    private readonly object     _syncObj   = new object();

    /// <summary>
    /// Creates a detached farm with an empty service list. Because _services is already set,
    /// Services never tries to load from a parent.
    /// </summary>
    public Farm(ObjectId id)
    {
      ArgumentValidator.IsNotNull("id", id);

      _id = id;

      _services = new FarmServices(this);
      ConfigurationServices = new List<string>();
    }

    /// <summary>
    /// Leaves _services null, so the first read of Services loads them from the parent's services.
    /// </summary>
    internal Farm(Farms parent, ObjectId id)
    {
      ArgumentValidator.IsNotNull("parent", parent);
      ArgumentValidator.IsNotNull("id", id);

      this._parent = parent;
      this._id     = id;

      ConfigurationServices = new List<string>();
    }

    public ObjectId Id
    {
      get { return _id; }
      set 
      {
        Console.WriteLine("Updating farm-id. new = '{0}', old = '{1}'", value, _id);

        // There are three cases. An empty current id accepts any value. An empty new value clears
        // the id after unregistering it from each service and saving. Any other value must equal
        // the current id or the setter throws, so setting the same id again changes nothing.
        if (this._id == ObjectId.Empty)
        {
          _id = value;
        }
        else if (value == ObjectId.Empty)
        {
          // Reading Services here can trigger the lazy load before the unregistering starts.
          foreach (FarmService farmService in this.Services)
          {
            farmService.Unregister(_id);
            farmService.Save();
          }

          _id = value;
        }
        else
        {
          if (_id != value)
          {
            throw new FrameworkConfigurationException(GetType(), "Farm ID ({0}) cannot be changed once it is assigned.", _id);
          }
        }
      }
    }

    public IdentityMode IdentityMode
    {
      get;
      set;
    }

    public EndpointSecurityMode ConfigurationServiceSecurity
    {
      get;
      set;
    }

    public IReadOnlyCollection<string> ConfigurationServiceUrls
    {
      get { return ConfigurationServices; }
    }

    public List<string> ConfigurationServices { get; private set; }

    public IFarmServices Services
    {
      get
      {
        if (_services == null)
        {
          // Double-checked locking. The second null test stops two threads from both loading. The
          // memory barrier makes the fully loaded list visible before other threads can see the
          // reference.
          lock (_syncObj)
          {
            if (_services == null)
            {
              var services = new FarmServices(this);

              services.Load(_parent.Services);

              Thread.MemoryBarrier();
              _services = services;
            }
          }
        }

        return _services;
      }
    }

    private string DebuggerDisplay
    {
      get
      {
        return string.Format("Farm = {0}, Services Count = {1}", _id, _services == null ? "<not-loaded>" : _services.Count.ToString());
      }
    }

    #region Internals

    /// <summary>
    /// A valid farm needs a non-null id and at least one configuration service URL.
    /// </summary>
    internal void Validate()
    {
      if (this.Id == null)
      {
        throw new FrameworkConfigurationException(this.GetType(), "Farm configuration is not valid. Farm ID is empty.");
      }
      else if (this.ConfigurationServiceUrls.Count == 0)
      {
        throw new FrameworkConfigurationException(this.GetType(), "Farm configuration is not valid. No Configuration service URL is specified.");
      }
    }

    internal void Load(XmlLoader loader, string configFile)
    {
      if (loader.IsAtNode(NodeFarm) == false)
      {
        throw new FrameworkConfigurationException(this.GetType(), "Farm configuration file '{0}' has wrong format.", configFile);
      }

      // This goes through the Id setter, so loading into a farm that already holds a different id
      // throws.
      loader.ReadAttribute<ObjectId>(AttributeId, delegate(ObjectId value) { this.Id = value; });
      loader.ReadElement<IdentityMode>(NodeIdentityMode, delegate(IdentityMode value) { this.IdentityMode = value; });

      if (loader.SelectElement(NodeConfigurationServices) == false)
      {
        throw new FrameworkConfigurationException(this.GetType(), "Farm configuration file '{0}' has wrong format.", configFile);
      }

      // Replaces any URLs already loaded, so loading twice does not pile up duplicates.
      this.ConfigurationServices = new List<string>();

      loader.ReadAttribute<EndpointSecurityMode>(AttributeSecurity, delegate(EndpointSecurityMode value) { this.ConfigurationServiceSecurity = value; });

      // Every child of ConfigurationServices must be a ConfigurationService element, and each
      // one's Url attribute is appended in document order.
      loader.ForEachChildElement(delegate
                                      {
                                        if (loader.IsAtNode(NodeConfigurationService) == false)
                                        {
                                          throw new FrameworkConfigurationException(this.GetType(), "Farm configuration file '{0}' has wrong format.", configFile);
                                        }

                                        loader.ReadAttribute<string>(AttributeUrl, delegate(string value) { this.ConfigurationServices.Add(value); });
                                      });
      loader.UnselectElement();
    }

    /// <summary>
    /// Writes the same layout that Load expects, with ConfigurationService elements nested inside
    /// ConfigurationServices.
    /// </summary>
    internal void Save(XmlBuilder builder)
    {
      builder.BeginElement(NodeFarm);
      builder.AddAttribute<ObjectId>(AttributeId, this.Id);
      builder.AddElement<IdentityMode>(NodeIdentityMode, this.IdentityMode);

      builder.BeginElement(NodeConfigurationServices);
      builder.AddAttribute<EndpointSecurityMode>(AttributeSecurity, this.ConfigurationServiceSecurity);

      foreach (string service in this.ConfigurationServiceUrls)
      {
        builder.AddElement<string>(NodeConfigurationService, AttributeUrl, service);
      }
      
      builder.EndElement();

      builder.EndElement();
    }
    #endregion
  }
}
