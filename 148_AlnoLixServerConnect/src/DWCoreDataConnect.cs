/*
 * Creates IDWCoreDataObject instances from one of two kinds of source: a connection string with a
 * provider type, or a repository registration that is looked up by name or passed in directly.
 * GetDataObject picks the path from the constructor's settings. A connection string yields a local
 * object built from it. A registration with remoting returns a TCP proxy, and any other case
 * yields a default local object. Close removes the channel this instance registered, so it belongs
 * after remote use.
 */
using System;
using AlnoLix.Tools.Configuration;
using System.Data.SqlClient;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels.Tcp;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Services;
using System.Runtime.Remoting.Lifetime;
using AlnoLix.ServerLibrary;
using AlnoLix.ServerAPI.Database;

namespace AlnoLix.ServerConnect
{
 /// <summary>
 /// Klasse zum Initialisieren des DataObjects
 /// </summary>
 public sealed class DWCoreDataConnect
 {
  /// <summary>
  /// These stay false, 0 and empty when no registration is found, which makes GetDataObject fall
  /// back to a default local object.
  /// </summary>
  private bool remoting;
  private int port;
  private string computer=string.Empty;
  private TcpClientChannel channel;
  private string strConnectionString=string.Empty;
  private DatabaseProviderType providerType;
  private bool bUseConnectionString;


  /// <summary>
  /// erzeugt eine Verbindung über einen Verbindungsstring
  /// </summary>
  /// <param name="ConnectionString">Verbindungstring</param>
  /// <param name="ProviderType">zu verwendender Providertype</param>
  public DWCoreDataConnect(string ConnectionString,DatabaseProviderType ProviderType)
  {
   strConnectionString=ConnectionString;
   providerType=ProviderType;
   bUseConnectionString=true;
  }

  /// <summary>
  /// erzeugt eine Datenbankverbindung für die angegeben Repository-Instanz
  /// </summary>
  /// <param name="RepositoryName">Name der Repositoryinstanz</param>
  public DWCoreDataConnect(string RepositoryName)
  {
   bUseConnectionString=false;
   
   // When the lookup yields null, the fields keep their defaults.
   IRepositoryRegistration store=DWCoreConfiguration.Singleton.GetCurrentConfiguration().Registrations[RepositoryName];
   if(store!=null)
   {
    this.computer=store.ComputerName;
    this.port=store.PortNumber;
    this.remoting=store.UseRemoting;
   }
  }

  /// <summary>
  /// erzeugt eine Verbindung für die angegebene Repository-Registrierung
  /// </summary>
  /// <param name="CommonObjectStore">Repository-Registrierungsinformationen</param>
  public DWCoreDataConnect(IRepositoryRegistration CommonObjectStore)
  {
   bUseConnectionString=false;
   
   // A null registration leaves remoting false.
   if(CommonObjectStore!=null)
   {
    this.computer=CommonObjectStore.ComputerName;
    this.port=CommonObjectStore.PortNumber;
    this.remoting=CommonObjectStore.UseRemoting;
   }
  }

  /// <summary>
  /// meldet den registrierten Kanal wieder ab
  /// </summary>
  public void Close()
  {
   try
   {
    // Only a channel this instance registered is stored here, and exceptions are swallowed, so
    // Close may be called repeatedly.
    if(channel!=null)
    {
     ChannelServices.UnregisterChannel(channel);
     channel=null;
    }
   }
   catch(Exception)
   {
   }
  }

  /// <summary>
  /// Metohde gibt ein Datenbankobjekto auf Basis der angegeben Repositoryinstance zurück
  /// </summary>
  /// <returns>IDataObject DictionaryDB</returns>
  public IDWCoreDataObject GetDataObject()
  {
   try
   {
    if(bUseConnectionString)
    {
     return new DWCoreDataObject(strConnectionString,providerType);
    }
    else
    {
     
     if(remoting)
     {
      if(channel==null)
      {
       TcpClientChannel newChannel=new TcpClientChannel();
       // If a channel with that name is already registered, the existing one is used and channel
       // stays null. Close then leaves it in place, and the next call checks again.
       if(ChannelServices.GetChannel(newChannel.ChannelName)==null)
       {
        channel=newChannel;
        ChannelServices.RegisterChannel(channel,false);
       }
      }

      
      string url="tcp://"+computer+":"+port.ToString()+"/"+"DataObject";
      DWCoreDataObject dataObject=(DWCoreDataObject)Activator.GetObject(typeof(DWCoreDataObject),url);
      
      // Reading a property on the proxy makes a remote call, so an unreachable server fails here
      // rather than at the caller's first use.
      var n=dataObject.Connected;

      return dataObject;
     }
     else
     {
      return new DWCoreDataObject();
     }
    }
   }
   catch(Exception x)
   {
    throw x;
   }
  }
 }
}
