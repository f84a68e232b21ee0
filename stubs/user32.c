/* Stand-in for Windows' user32.dll, whose ShowWindow CMySQL.Export calls on mysqldump's window: there
 * are no such windows here, so it does nothing. Mono loads it as libuser32.so from the program's
 * folder, where the build puts it (Stubs.csproj). */
int ShowWindow(void *hwnd, int nCmdShow)
{
    return 0;
}
