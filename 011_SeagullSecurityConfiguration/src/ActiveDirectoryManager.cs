using System;
using System.Collections.Generic;
using System.DirectoryServices;
using System.Security.Principal;

namespace Seagull.Security.Configuration
{
   /// <summary>
   /// Accounts (users, groups, computers) of the Active Directory domain of this computer.
   /// </summary>
   public static class ActiveDirectoryManager
   {
      /// <summary>Whether a domain controller answers; false when there is no domain (or no LDAP, as under Mono).</summary>
      public static bool CanConnect()
      {
         try
         {
            using (DirectoryEntry root = new DirectoryEntry("LDAP://RootDSE"))
            {
               return root.Properties["defaultNamingContext"].Value != null;
            }
         }
         catch (Exception)
         {
            return false;
         }
      }

      /// <summary>The domain's accounts whose logon name starts with the text; all for an empty text.</summary>
      public static IEnumerable<UserAccount> Find(string name)
      {
         List<UserAccount> accounts = new List<UserAccount>();
         using (DirectorySearcher searcher = new DirectorySearcher())
         {
            searcher.Filter = "(&(|(objectClass=user)(objectClass=group))(sAMAccountName=" + Escape(name) + "*))";
            searcher.PropertiesToLoad.AddRange(new string[] { "sAMAccountName", "objectSid", "objectClass", "cn" });
            using (SearchResultCollection results = searcher.FindAll())
            {
               foreach (SearchResult result in results)
               {
                  UserAccount account = new UserAccount();
                  account.Name = result.Properties["sAMAccountName"][0] as string;
                  account.LogonName = account.Name;
                  account.Caption = result.Properties["cn"].Count > 0 ? result.Properties["cn"][0] as string : string.Empty;
                  account.Domain = Environment.UserDomainName;
                  account.SID = new SecurityIdentifier((byte[])result.Properties["objectSid"][0], 0).Value;
                  account.AccountType = result.Properties["objectClass"].Contains("computer") ? AccountType.Computer
                                      : result.Properties["objectClass"].Contains("group") ? AccountType.Group : AccountType.User;
                  accounts.Add(account);
               }
            }
         }
         return accounts;
      }

      /// <summary>Escapes the characters that are special in an LDAP filter.</summary>
      private static string Escape(string value)
      {
         return (value ?? string.Empty).Replace("\\", "\\5c").Replace("*", "\\2a").Replace("(", "\\28").Replace(")", "\\29");
      }
   }
}
