/*
 * Oracle network protocols; Tcp is 0 and so the default.
 */
namespace ZalneZa.Common.Database
{
  public enum OracleProtocol
  {
    Tcp = 0,
    TcpSecured,
    NamedPipes,
    Ipc
  }
}
