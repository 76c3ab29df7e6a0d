namespace AlnoLix.Tools.WebServices_Classes
{
  /// <summary>
  /// Handler called when a web service setting has been deserialized
  /// </summary>
  public delegate void WebServiceSettingDeserializedHandler(WebServiceSetting webServiceSetting);
}
