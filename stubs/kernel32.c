/* Stand-in for Windows' kernel32, which Mono on Linux does not have. It exports only GetVersionExA,
   answering 0 (no Windows version to report), so that Util.OSVersionString falls back to Environment.OSVersion.
   The build compiles it into libkernel32.so beside CaldaTo.exe; on Windows the real kernel32 is used. */
int GetVersionExA(void *versionInfo)
{
    return 0;
}
