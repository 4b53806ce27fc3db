/*
 * Opens the local machine's LSA policy in the constructor and keeps that handle for granting one
 * right to an account or taking away all of its rights. Before each call the account name is
 * turned into a binary SID. Every NTSTATUS result goes through Check, which throws Win32Exception
 * on failure. Dispose closes the handle, and after Dispose the methods pass a zero handle.
 */
using System;
using System.ComponentModel;
using System.Runtime.InteropServices;
using System.Security.Principal;

namespace Seagull.Framework.OS
{
    /// <summary>The local security authority's policy (advapi32): account rights and privileges.</summary>
    public class Lsa : IDisposable
    {
        private const int POLICY_ALL_ACCESS = 0x00F0FFF;

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_UNICODE_STRING
        {
            /// <summary>
            /// Length and MaximumLength count bytes, not characters, and Length leaves out the
            /// terminating null.
            /// </summary>
            public ushort Length;
            public ushort MaximumLength;
            [MarshalAs(UnmanagedType.LPWStr)] public string Buffer;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct LSA_OBJECT_ATTRIBUTES
        {
            public int Length;
            public IntPtr RootDirectory;
            public IntPtr ObjectName;
            public int Attributes;
            public IntPtr SecurityDescriptor;
            public IntPtr SecurityQualityOfService;
        }

        [DllImport("advapi32.dll")]
        private static extern uint LsaOpenPolicy(IntPtr systemName, ref LSA_OBJECT_ATTRIBUTES attributes, int access, out IntPtr policy);

        [DllImport("advapi32.dll")]
        private static extern uint LsaAddAccountRights(IntPtr policy, byte[] sid, LSA_UNICODE_STRING[] rights, int count);

        [DllImport("advapi32.dll")]
        private static extern uint LsaRemoveAccountRights(IntPtr policy, byte[] sid, bool allRights, LSA_UNICODE_STRING[] rights, int count);

        [DllImport("advapi32.dll")]
        private static extern uint LsaClose(IntPtr policy);

        [DllImport("advapi32.dll")]
        private static extern int LsaNtStatusToWinError(uint status);

        /// <summary>
        /// The policy handle, non-zero from construction until Dispose.
        /// </summary>
        private IntPtr m_policy;

        public Lsa()
        {
            LSA_OBJECT_ATTRIBUTES attributes = new LSA_OBJECT_ATTRIBUTES();
            // A zeroed attributes block and a null system name open the policy of the local
            // machine; a failure throws here, so no object exists without a handle.
            Check(LsaOpenPolicy(IntPtr.Zero, ref attributes, POLICY_ALL_ACCESS, out m_policy));
        }

        public void AddPrivileges(string account, string privilege)
        {
            // For "SeServiceLogonRight" (19 characters), Length is 38 and MaximumLength is 40; the
            // extra 2 bytes are the null terminator.
            LSA_UNICODE_STRING[] rights = { new LSA_UNICODE_STRING { Buffer = privilege, Length = (ushort)(privilege.Length * 2), MaximumLength = (ushort)(privilege.Length * 2 + 2) } };
            Check(LsaAddAccountRights(m_policy, Sid(account), rights, 1));
        }

        /// <summary>Takes every right and privilege from the account.</summary>
        public void RemovePrivileges(string account)
        {
            // With allRights set to true, a null list and a count of 0 remove every right the
            // account holds.
            Check(LsaRemoveAccountRights(m_policy, Sid(account), true, null, 0));
        }

        private static byte[] Sid(string account)
        {
            // Translate throws IdentityNotMappedException for a name that does not resolve, before
            // any LSA call is made.
            SecurityIdentifier sid = (SecurityIdentifier)new NTAccount(account).Translate(typeof(SecurityIdentifier));
            byte[] bytes = new byte[sid.BinaryLength];
            sid.GetBinaryForm(bytes, 0);
            return bytes;
        }

        private static void Check(uint status)
        {
            // Zero is STATUS_SUCCESS. Other statuses are mapped to Win32 error codes, so
            // Win32Exception can supply the matching message.
            if (status != 0)
                throw new Win32Exception(LsaNtStatusToWinError(status));
        }

        public void Dispose()
        {
            if (m_policy != IntPtr.Zero)
                LsaClose(m_policy);
            // Clearing the field makes a second Dispose do nothing.
            m_policy = IntPtr.Zero;
        }
    }
}
