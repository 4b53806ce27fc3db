namespace Seagull.BtSystem.Wizard.LogDb.Common
{
	using System;
	using System.Diagnostics;
	using System.IO;

	public enum OSVersions { Windows2000, WindowsXP, Windows2003, WindowsVista, Windows2008, Windows7, Windows2008R2, Windows8, Windows2012 }

	public enum SqlServerVersions { SqlServer2005 = 9, SqlServer2008 = 10, SqlServer2012 = 11 }

	public enum DotNetVersions { Net10, Net11, Net20, Net20SP1, Net20SP2, Net30, Net30SP1, Net35, Net35SP1, Net35SP2, Net40, Net45 }

	/// <summary>A product's name and version, as ProductVersionInfo holds it.</summary>
	public interface IProductVersionInfo
	{
		string Name { get; set; }
		int Major { get; set; }
		int Minor { get; set; }
		int ServicePack { get; set; }
		bool IsServer { get; set; }
	}

	/// <summary>
	/// The running system's version. Windows' extended version query has no counterpart here: the
	/// object is in its error state, and ProductVersionInfo falls back on Environment.OSVersion.
	/// </summary>
	public class OsVersionInfoEx
	{
		public bool IsInErrorState { get { return Environment.OSVersion.Platform != PlatformID.Win32NT; } }
		public int Major { get { return Environment.OSVersion.Version.Major; } }
		public int Minor { get { return Environment.OSVersion.Version.Minor; } }
		public short ServicePackMajor { get { return (short)ProductVersionInfo.ParseServicePack(Environment.OSVersion.ServicePack); } }
		public bool IsServer { get { return ProductVersionInfo.IsWindowsServer(); } }
	}

	public enum CompatibilityResult { OSSufficient, OSInsufficient, NotAnInstaller }

	/// <summary>Whether a SQL Server installer can run on this system.</summary>
	public static class SqlServerProductManager
	{
		/// <summary>
		/// OSSufficient when the file is a SQL Server installer (product version 9 or later) and
		/// the system meets SQL Server's needs (SqlServerHelper.IsOSCompatible).
		/// </summary>
		public static CompatibilityResult TestCompatibility(string installerPath)
		{
			if (!File.Exists(installerPath))
				return CompatibilityResult.NotAnInstaller;
			FileVersionInfo version = FileVersionInfo.GetVersionInfo(installerPath);
			if (version.ProductMajorPart < (int)SqlServerVersions.SqlServer2005)
				return CompatibilityResult.NotAnInstaller;
			return SqlServerHelper.IsOSCompatible() ? CompatibilityResult.OSSufficient : CompatibilityResult.OSInsufficient;
		}
	}
}
