using System;

using Seagull;
using Seagull.Interop;
using Seagull.BarTender.Print;
using Seagull.BarTender.PrintServer;

namespace PrintStation.Support
{
  /// <summary>
  /// Create a class that wraps my helper class for creating print engines.
  /// This class will take care of passing the licensing information to the
  /// internal class.
  /// </summary>
  internal class LicensedTaskManager : SeagullProxy
  {
    public LicensedTaskManager() : base()
    {

    }

    /// <summary>
    /// Exposes the task manager so that we can use it to print.
    /// </summary>
    public TaskManager TaskManager
    {
      get { return base.TaskManager; }
    }

    /// <summary>
    /// Starts our print engine.
    /// </summary>
    public void Start(int numberOfTaskEngines, EngineSettings engineSettings)
    {
        // Get access to the protected variable.
        string encrypted = base.Internal;

        // This call only works with a valid license.
        LicenseKeyManaged license = new LicenseKeyManaged();

        string seed1 = "SEED_ONE_PLACEHOLDER";  // must be between 4 and 32 characters.
        string seed2 = "SEED_TWO_PLACEHOLDER";  // must be between 4 and 32 characters.

        license.DecryptFromString(encrypted, seed2);
        license.EncryptToString(seed1);

        // Call the base initialization routine.
        base.Start(numberOfTaskEngines,
            "LICENSE_KEY_PART1_PLACEHOLDER",
            "LICENSE_KEY_PART2_PLACEHOLDER",
            license.GetKeyString(), engineSettings);
    }

    /// <summary>
    /// Has a required version of the task engine.
    /// </summary>
    public bool IsVersionOrBetter(string requiredVersion)
    {
        // Without a task manager the answer is always false.
        if (TaskManager != null)
        {
            string currentVersion = TaskManager.EngineVersion;
            string[] currentVersionSplit = currentVersion.Split('.');
            int currentMajorVersion = 0;
            // A major part that does not parse counts as 0. For example, "abc.1" compares as major
            // 0.
            int.TryParse(currentVersionSplit[0], out currentMajorVersion);

            string[] requiredVersionSplit = requiredVersion.Split('.');
            int requiredMajoryVersion = 0;
            int.TryParse(requiredVersionSplit[0], out requiredMajoryVersion);

            bool hasVersionOrNewer = true;

            // Now, the major number is there, we just need to compare the minings.
            if (requiredMajoryVersion > currentMajorVersion)
            {
                hasVersionOrNewer = false;
            }
            else if (requiredMajoryVersion < currentMajorVersion)
            {
                hasVersionOrNewer = true;
            }
            else
            {
                // Need to loop through and check the minor versions.
                string currentMinor = currentVersionSplit[1];
                string requiredMinor = requiredVersionSplit[1];

                // With equal majors, only the part after the first dot is compared, and both
                // versions must have one. The shorter part is right-padded with '0', and
                // characters are compared left to right. For example, required "10.2" against
                // current "10.15" becomes "20" against "15"; '2' beats '1', so the result is
                // false.
                int length = Math.Max(requiredMinor.Length, currentMinor.Length);

                currentMinor = currentMinor.PadRight(length, '0');
                requiredMinor = requiredMinor.PadRight(length, '0');

                for (int i = 0; (i < length) && (hasVersionOrNewer != false); i++)
                {
                    if (requiredMinor[i] > currentMinor[i])
                    {
                        hasVersionOrNewer = false;
                    }
                    else if (requiredMinor[i] < currentMinor[i])
                    {
                        // A higher current digit settles the result, and the remaining digits no
                        // longer matter.
                        break;
                    }
                }
            }

            return hasVersionOrNewer;
        }

        return false;

    }
  }
}
