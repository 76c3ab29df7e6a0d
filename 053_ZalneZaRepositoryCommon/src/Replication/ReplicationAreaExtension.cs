namespace ZalneZa.Repository.Common.Replication
{
  public static class ReplicationAreaExtension
  {
    /// <summary>
    /// The name of the area as it is written into messages.
    /// </summary>
    public static string AsString(this ReplicationArea area)
    {
      return area.ToString();
    }
  }
}
