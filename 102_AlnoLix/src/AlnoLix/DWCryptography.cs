/*
 * Forwards cryptographic calls by reflection to a type looked up by name, first in the executing
 * assembly and then in the assembly that defines DWCoreConfiguration. Each public wrapper passes
 * its arguments to CallMethod under a fixed method name. CallMethod resolves that static method
 * once per name, caches the MethodInfo in a shared dictionary under a lock, and invokes it. If the
 * type is not found, every call throws InvalidOperationException. String results are cast with
 * "as", so a non-string return gives null, while HashStringA11 unboxes its result to int.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using AlnoLix.Tools.Configuration;

namespace AlnoLix
{
   internal static class DWCryptography
   {
      public const string PasswordPostFix = "?pW:DwC?";
      public const string OneWayCryptedPostFix = "?oW:DwC?";
      public const string TwoWayCryptedPostFix = "?tW:DwC?";

      //----------------------------------------------------------------------

      private const string CryptographyTypeName = "AlnoLix.Tools.DWCryptographyInternal";

      /// <summary>
      /// Runs once before first use and never throws for a missing type: cryptographyType simply
      /// stays null, and the failure surfaces later in CallMethod.
      /// </summary>
      static DWCryptography()
      {
         methods = new Dictionary<string, MethodInfo>();
         cryptographyType = Assembly.GetExecutingAssembly().GetType(CryptographyTypeName);

         // first looking in the torvodex DWCore project itself
         // doing that to make the statement at the project level clear
         if (cryptographyType == null)
         {
            // If DWCoreConfiguration lives in the executing assembly, this second lookup repeats
            // the first one and finds nothing new.
            Assembly dwCoreToolsAssembly = typeof(DWCoreConfiguration).Assembly;

            // second looking for others assemblies than the current one,
            // to be useful for the add-ins
            if (dwCoreToolsAssembly != null)
            {
               cryptographyType = dwCoreToolsAssembly.GetType(CryptographyTypeName);
            }
         }
      }

      //----------------------------------------------------------------------

      public static string CodePassword(string user, string plainText, bool caseSensitive, string culture)
      {
         // The arguments travel as an object array in this order, so the target must take matching
         // parameter types in the same order or Invoke throws.
         return CallMethod("CodePassword", user, plainText, caseSensitive, culture) as string;
      }

      public static string CodeOneWay(string additionalString, string plainText)
      {
         return CallMethod("CodeOneWay", additionalString, plainText) as string;
      }

      public static string CodeTwoWay(string plainText)
      {
         return CallMethod("CodeTwoWay", plainText) as string;
      }

      public static string CodeTwoWayAsASCII(string plainText)
      {
         return CallMethod("CodeTwoWayAsASCII", plainText) as string;
      }

      public static string DecodeTwoWay(string encryptedString)
      {
         return CallMethod("DecodeTwoWay", encryptedString) as string;
      }

      public static string DecodeTwoWayAsASCII(string encryptedString)
      {
         return CallMethod("DecodeTwoWayAsASCII", encryptedString) as string;
      }

      public static string Encrypt(string plainString)
      {
         return CallMethod("Encrypt", plainString) as string;
      }

      public static string EncryptAsASCII(string plainString)
      {
         return CallMethod("EncryptAsASCII", plainString) as string;
      }

      public static string GetMD5(string text)
      {
         return CallMethod("GetMD5", text) as string;
      }

      public static string Decrypt(string encryptedString)
      {
         return CallMethod("Decrypt", encryptedString) as string;
      }

      public static string DecryptAsASCII(string encryptedString)
      {
         return CallMethod("DecryptAsASCII", encryptedString) as string;
      }

      public static int HashStringA11(string text)
      {
         // Unboxing means a null result throws NullReferenceException and a non-int result throws
         // InvalidCastException.
         return (int)CallMethod("HashStringA11", text);
      }

      public static string Hash11(string plainString)
      {
         return CallMethod("Hash11", plainString) as string;
      }

      //----------------------------------------------------------------------

      private static object CallMethod(string name, params object[] parameters)
      {
         if (cryptographyType == null)
         {
            throw new InvalidOperationException("Cryptography not available");
         }

         MethodInfo mi;
         // The lock covers only the lookup and Add, so two threads resolving the same name cannot
         // both Add, which would throw on the duplicate key; Invoke itself runs outside the lock.
         lock (methods)
         if (!methods.TryGetValue(name, out mi))
         {
            // The lookup is by name alone, so overloads with this name make GetMethod throw
            // AmbiguousMatchException.
            mi = cryptographyType.GetMethod(name,
                                            BindingFlags.Public | BindingFlags.Static | BindingFlags.NonPublic);
            if (mi == null)
            {
               // A failed lookup is not cached, so each later call with this name searches again.
               throw new InvalidOperationException("Cryptography not available");
            }

            methods.Add(name, mi);
         }

         // The target is null because the method is static; exceptions raised inside it arrive
         // wrapped in TargetInvocationException.
         return mi.Invoke(null, parameters);
      }

      //----------------------------------------------------------------------

      private static Type cryptographyType;
      /// <summary>
      /// Keyed by method name with the default case-sensitive string comparer.
      /// </summary>
      private static Dictionary<string, MethodInfo> methods;
   }
}
