/*
 * Impersonates network credentials for the lifetime of an instance. The constructor logs on with
 * LogonUser and impersonates the token on the calling thread; Dispose reverts and then closes the
 * token, so it belongs in a using block around the share access. With no user, or off Windows, it
 * does nothing.
 */
using System;
using System.Runtime.InteropServices;

namespace BlueDataPushClient.Utilities
{
    /// <summary>
    /// Impersonates the given network credentials (Windows) while it is in use, so that files on a share can be read
    /// </summary>
    public class SoddingNetworkAuth : IDisposable
    {
        /// <summary>
        /// With this logon type the local identity is kept, and the given credentials are used only
        /// for outbound network connections; the WINNT50 provider is the one that supports it.
        /// </summary>
        private const int LOGON32_LOGON_NEW_CREDENTIALS = 9;
        private const int LOGON32_PROVIDER_WINNT50 = 3;
        private IntPtr _token = IntPtr.Zero;
        private bool _impersonating;

        public SoddingNetworkAuth(string user, string password, string domain)
        {
            if (string.IsNullOrEmpty(user) || !OperatingSystem.IsWindows())
            {
                return;
            }

            // A failed logon throws with the Win32 error code, and nothing is impersonated.
            if (!LogonUser(user, domain, password, LOGON32_LOGON_NEW_CREDENTIALS, LOGON32_PROVIDER_WINNT50, out _token))
            {
                throw new UnauthorizedAccessException("Network logon failed for " + user + " (error " + Marshal.GetLastWin32Error() + ").");
            }

            // A failed impersonation throws nothing: Dispose then closes the token but does not
            // revert.
            _impersonating = ImpersonateLoggedOnUser(_token);
        }

        public void Dispose()
        {
            // The revert comes before the handle is closed, so the thread is no longer using the
            // token when it is released.
            if (_impersonating)
            {
                RevertToSelf();
                _impersonating = false;
            }

            if (_token != IntPtr.Zero)
            {
                CloseHandle(_token);
                _token = IntPtr.Zero;
            }
        }

        [DllImport("advapi32.dll", SetLastError = true, CharSet = CharSet.Unicode)]
        private static extern bool LogonUser(string user, string domain, string password, int logonType, int logonProvider, out IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool ImpersonateLoggedOnUser(IntPtr token);

        [DllImport("advapi32.dll", SetLastError = true)]
        private static extern bool RevertToSelf();

        [DllImport("kernel32.dll", SetLastError = true)]
        private static extern bool CloseHandle(IntPtr handle);
    }
}
