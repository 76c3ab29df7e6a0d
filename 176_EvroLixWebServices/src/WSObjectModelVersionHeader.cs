using System;
using System.Web.Services.Protocols;

/// <summary>
/// SOAP header that carries the object model version.
/// </summary>
public class WSObjectModelVersionHeader : SoapHeader
{
  /// <summary>
  /// Null until a SOAP request carries the header, so readers must allow for a missing version.
  /// </summary>
  private string _version;

  /// <summary>
  /// Gets or sets the object model version.
  /// </summary>
  public string Version
  {
    get { return _version; }
    set { _version = value; }
  }
}
