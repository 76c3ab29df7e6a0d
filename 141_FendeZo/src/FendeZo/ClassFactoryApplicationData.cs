/*
 * Declares an empty internal class whose only member is a do-nothing protected internal
 * constructor.
 */
namespace FendeZo
{
   using AlnoLix.ServerAPI;
   using AlnoLix.ServerConnect;
   using AlnoLix.ServerLibrary;
   using AlnoLix.Tools;
   using AlnoLix.Resource;

   internal class ClassFactoryApplicationData
   {
      protected internal ClassFactoryApplicationData()
      {
      }
   }
}
