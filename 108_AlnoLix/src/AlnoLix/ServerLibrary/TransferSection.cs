/*
 * Areas a transfer can cover, numbered 0 to 3.
 */
namespace AlnoLix.ServerLibrary
{
  public enum TransferSection
  {
    Sso = 0,
    Cos = 1,
    Apm = 2,
    ApplicationBookingStore = 3
  }
}
