/*
 * Holds four shared EnumNodeItem<bool> instances that pair true and false with localized
 * True/False and Yes/No captions. The static constructor builds them once, so every caller reuses
 * the same objects.
 */
using ZalneZa.Common.UserInterface.Resources;

namespace ZalneZa.Common.UserInterface
{
  public static class BooleanNodeItems
  {
    static BooleanNodeItems()
    {
      True = new EnumNodeItem<bool>(true, Strings.ComboBoxItem_True);
      False = new EnumNodeItem<bool>(false, Strings.ComboBoxItem_False);
      Yes = new EnumNodeItem<bool>(true, Strings.ComboBoxItem_Yes);
      No = new EnumNodeItem<bool>(false, Strings.ComboBoxItem_No);
    }

    public static EnumNodeItem<bool> True { get; private set; }
    public static EnumNodeItem<bool> False { get; private set; }
    public static EnumNodeItem<bool> Yes { get; private set; }
    public static EnumNodeItem<bool> No { get; private set; }
  }
}
