/* Stand-in for the Windows shlwapi.dll entry that the program calls (Mono loads it as libshlwapi.so).
 * The string resources of Windows' DLLs are not here: SHLoadIndirectString finds no string and fails with
 * E_FAIL, so its callers fall back as their code says. */
#include <stddef.h>
#include <stdint.h>

int SHLoadIndirectString(const uint16_t *source, uint16_t *output, unsigned outputSize, void **reserved)
{
    if (output != NULL && outputSize > 0)
        output[0] = 0;
    return (int)0x80004005;
}
