/* Stand-in for Windows advapi32.dll's LogonUser, the Windows sign-in that 017_ELLEDEXMonitorPowerShellWrapper
   calls for impersonation. This machine has no Windows accounts, so every logon is refused with
   ERROR_LOGON_FAILURE (1326), which Mono hands to Marshal.GetLastWin32Error through errno.
   Build: gcc -shared -fPIC -o /usr/local/lib/libadvapi32.so stubs/advapi32/advapi32.c && ldconfig */
#include <errno.h>

int LogonUser(const char *username, const char *domain, const char *password,
              int logonType, int logonProvider, void **token)
{
    errno = 1326;
    return 0;
}
