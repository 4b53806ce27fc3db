using System;
using System.Collections.Generic;
using System.Security.Principal;

namespace Seagull.Security.Configuration
{
   /// <summary>
   /// The built-in groups every Windows computer has, by their well-known SIDs. Their names come
   /// from the system where it can translate the SIDs, else the usual English names are used.
   /// </summary>
   public static class BuiltInAccountManager
   {
      private static readonly string[,] _wellKnown =
      {
         { "S-1-1-0", "", "Everyone" },
         { "S-1-5-11", "NT AUTHORITY", "Authenticated Users" },
         { "S-1-5-4", "NT AUTHORITY", "INTERACTIVE" },
         { "S-1-5-2", "NT AUTHORITY", "NETWORK" },
         { "S-1-5-32-544", "BUILTIN", "Administrators" },
         { "S-1-5-32-545", "BUILTIN", "Users" },
         { "S-1-5-32-546", "BUILTIN", "Guests" },
         { "S-1-5-32-547", "BUILTIN", "Power Users" }
      };

      /// <summary>The built-in groups whose name starts with the text (ignoring case); all for an empty text.</summary>
      public static List<UserAccount> Find(string name)
      {
         List<UserAccount> accounts = new List<UserAccount>();
         for (int i = 0; i < _wellKnown.GetLength(0); i++)
         {
            string domain = _wellKnown[i, 1];
            string accountName = _wellKnown[i, 2];
            try
            {
               string translated = new SecurityIdentifier(_wellKnown[i, 0]).Translate(typeof(NTAccount)).Value;
               int slash = translated.IndexOf('\\');
               domain = slash < 0 ? string.Empty : translated.Substring(0, slash);
               accountName = translated.Substring(slash + 1);
            }
            catch (Exception)
            {
               // No translation on this system: the names above stand.
            }

            if (string.IsNullOrEmpty(name) || accountName.StartsWith(name, StringComparison.OrdinalIgnoreCase))
            {
               UserAccount account = new UserAccount();
               account.Name = accountName;
               account.LogonName = accountName;
               account.SID = _wellKnown[i, 0];
               account.Domain = domain;
               account.Caption = domain.Length == 0 ? string.Empty : domain + "\\" + accountName;
               account.AccountType = AccountType.Group;
               accounts.Add(account);
            }
         }
         return accounts;
      }
   }
}
