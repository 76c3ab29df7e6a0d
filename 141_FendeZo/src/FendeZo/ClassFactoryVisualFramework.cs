/*
 * Declares an empty internal class with only a protected internal constructor.
 */
namespace FendeZo
{
   using AlnoLix.ServerAPI;

   internal class ClassFactoryVisualFramework
   {
      protected internal ClassFactoryVisualFramework()
      {
      }
   }
}
