/*
 * Plain data holder for one account, as returned in the add-account dialog's SelectedAccounts
 * list. Each property reads and writes its own private field. The string fields start as empty
 * strings rather than null, and the account type starts at the enum's default value.
 * UserRightsPage copies every field except LogonName into a new UserRightElement when an account
 * is added.
 */
using System.Management;
using System.DirectoryServices;

namespace Seagull.Security.Configuration
{
   public class UserAccount
   {
      string _displayName = string.Empty;
      string _logonName = string.Empty;
      string _sid = string.Empty;
      string _caption = string.Empty;
      string _domain = string.Empty;
      AccountType _type;

      public UserAccount()
      {
      }

      public string Name
      {
         get { return _displayName; }
         set { _displayName = value; }
      }

      public string LogonName
      {
         get { return _logonName; }
         set { _logonName = value; }
      }

      public string SID
      {
         get { return _sid; }
         set { _sid = value; }
      }

      public string Caption
      {
         get { return _caption; }
         set { _caption = value; }
      }

      public string Domain
      {
         get { return _domain; }
         set { _domain = value; }
      }

      public AccountType AccountType
      {
         get { return _type; }
         set { _type = value; }
      }
   }
}
