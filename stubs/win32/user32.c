/* Stand-in for the Windows user32.dll entry that the program calls (Mono loads it as libuser32.so).
 * ExitWindowsEx logs nobody off: it writes one line saying what was asked to standard error and returns success. */
#include <stdio.h>

int ExitWindowsEx(unsigned flags, unsigned reason)
{
    fprintf(stderr, "ExitWindowsEx stand-in: log off asked (flags 0x%x, reason 0x%x); nobody is logged off\n", flags, reason);
    fflush(stderr);
    return 1;
}
