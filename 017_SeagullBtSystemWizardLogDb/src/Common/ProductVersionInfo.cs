/*
 * Holds a product or operating system version as major, minor and service pack numbers. It can
 * also carry a server flag, a numeric version ID and a list of requirement IDs. The numeric
 * constructors chain from the widest down to the three-number one, and each adds only its own
 * field. A separate constructor derives the service pack from a product name string. LoadOsInfo
 * fills an instance for the running OS from OsVersionInfoEx, and when that reports an error it
 * falls back to Environment.OSVersion plus the shlwapi IsOS query.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using System.Windows.Forms;

using Microsoft.Win32;

using Seagull.BtSystem.BtStringResources;
using Seagull.Framework.Utility;

namespace Seagull.BtSystem.Wizard.LogDb.Common
{
 #region Public Structures

 public class ProductVersionInfo : IProductVersionInfo
 {

  #region Public Properties

  public string Name { get; set; }
  public int Major { get; set; }
  public int Minor { get; set; }
  public int ServicePack { get; set; }
  public bool IsServer { get; set; }
  public int VersionID { get; set; }
  public List<int> Requirements { get; set; }
  /// <summary>
  /// True for any non-null list, an empty one included.
  /// </summary>
  public bool HasRequirements
  {
   get
   {
    return Requirements != null;
   }
  }
  #endregion Public Properties

  #region Public Constructors

  public ProductVersionInfo(int version, int verMajor, int verMinor, int verServicePack, bool isServer,
                            List<int> requirements)
   : this(version, verMajor, verMinor, verServicePack, isServer)
  {
   Requirements = requirements;

  }

  public ProductVersionInfo(int version, int verMajor, int verMinor, int verServicePack, bool isServer)
   : this(version, verMajor, verMinor, verServicePack)
  {
   IsServer = isServer;
  }

  public ProductVersionInfo(int version, int verMajor, int verMinor, int verServicePack)
   : this(verMajor, verMinor, verServicePack)
  {
   VersionID = version;
  }

  public ProductVersionInfo(int verMajor, int verMinor, int verServicePack)
  {
   Major = verMajor;
   Minor = verMinor;
   ServicePack = verServicePack;
  }

  /// <summary>
  /// VersionID stays 0 and IsServer false with this constructor; the service pack comes only from
  /// the last word of productName.
  /// </summary>
  public ProductVersionInfo(int verMajor, int verMinor, string productName)
  {
   Name = productName;
   Major = verMajor;
   Minor = verMinor;
   ServicePack = ParseServicePack(Name);
  }
  
  public ProductVersionInfo()
  {
  }
  #endregion Public Constructors

  #region Public Methods
  public override string ToString()
  {
   return string.Format("{0}.{1}.{2}  Windows Server: {3}", Major, Minor, ServicePack, IsServer);
  }

  public static ProductVersionInfo LoadOsInfo()
  {
   OsVersionInfoEx osInfo = new OsVersionInfoEx();
   if(!osInfo.IsInErrorState)
   {
    return new ProductVersionInfo(osInfo.Major, osInfo.Minor, (int)osInfo.ServicePackMajor) { IsServer = osInfo.IsServer };
   }
   // Use environment
   return new ProductVersionInfo(Environment.OSVersion.Version.Major, Environment.OSVersion.Version.Minor, ParseServicePack(Environment.OSVersion.ServicePack)) { IsServer = IsWindowsServer() };
  }

  /// <summary>
  /// Returns the number in the last space-separated word when the string has at least three words,
  /// otherwise 0. "Service Pack 2" gives 2, "SP2" gives 0 because it is one word, and null, empty
  /// or a non-numeric last word also give 0.
  /// </summary>
  public static int ParseServicePack(string verServicePack)
  {
   int spVersion = 0;
   if(string.IsNullOrEmpty(verServicePack))
    return 0;
   string[] words = verServicePack.Split(new char[] {' '});
   if(words.Length < 3)
    return 0;
   if(!Int32.TryParse(words[words.Length - 1], out spVersion))
    spVersion = 0;
   return spVersion;
  }

  private const int OS_ANYSERVER = 29;

  [System.Runtime.InteropServices.DllImport("shlwapi.dll", SetLastError = true)]
  private static extern bool IsOS(int os);

  /// <summary>
  /// Any exception from the native call, such as shlwapi or its entry point failing to load, is
  /// swallowed and reported as false.
  /// </summary>
  public static bool IsWindowsServer()
  {
   try
   {
    return IsOS(OS_ANYSERVER);
   }
   catch(Exception)
   {
   }
   return false;
  }

  #endregion Public Methods
 }
 #endregion Public Structures
}
