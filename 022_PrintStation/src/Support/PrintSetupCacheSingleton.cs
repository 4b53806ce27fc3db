/*
 * Holds one shared map from document name to its PrintSetupItem, created lazily by GetInstance on
 * first use. Add stores a setup under a name and replaces any existing one. Find returns the
 * stored setup, or null when the name is absent.
 */
using System;
using System.Collections.Generic;

namespace PrintStation.Support
{
   class PrintSetupCacheSingleton
   {
      private static PrintSetupCacheSingleton _printSetupCache = null;

      Dictionary<String, PrintSetupItem> _printSetupDictionary = new Dictionary<string, PrintSetupItem>();

      public PrintSetupCacheSingleton()
      {
      }

      public static PrintSetupCacheSingleton GetInstance()
      {
         if (_printSetupCache == null)
         {
            _printSetupCache = new PrintSetupCacheSingleton();
         }

        return _printSetupCache;
      }

      /// <summary>
      /// The setup is replaced when Find returns a non-null value, and added as a new key
      /// otherwise.
      /// </summary>
      public void Add(string documentName, PrintSetupItem printSetupItem)
      {
         PrintSetupItem setup = Find(documentName);
         if (setup != null)
         {
            _printSetupDictionary[documentName] = printSetupItem;
            setup = null;
         }
         else
         {
            _printSetupDictionary.Add(documentName, printSetupItem);
         }
      }

      public PrintSetupItem Find(string documentName)
      {
         PrintSetupItem retvalue = null;

         if (_printSetupDictionary.TryGetValue(documentName, out retvalue) == true) {
            return retvalue;
         }
         return null;
      }
   }
}
