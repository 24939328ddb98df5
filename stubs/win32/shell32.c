/* Stand-in for the Windows shell32.dll entries that the program calls (Mono loads it as libshell32.so).
 * The art of Windows' DLLs is not here: ExtractIconExW makes a plain one-colour 32x32 icon with libgdiplus,
 * its colour taken from the file and index asked for. PickIconDlg takes the pick a person would make from the
 * environment variable PICKICON_ANSWER, "file,index"; unset, the picker is cancelled. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

extern int GdiplusStartup(void **token, const void *input, void *output);
extern int GdipCreateBitmapFromScan0(int width, int height, int stride, int format, uint8_t *scan0, void **bitmap);
extern int GdipCreateHICONFromBitmap(void *bitmap, void **icon);
extern int GdipDisposeImage(void *image);

#define PixelFormat32bppARGB 0x26200A

unsigned ExtractIconExW(const uint16_t *file, int index, void **large, void **small, unsigned icons)
{
    static int started;
    static struct { uint32_t version; void *callback; int noThread, noCodecs; } input = { 1 };
    uint32_t pixels[32 * 32], colour = (uint32_t)index * 2654435761u;
    void *token, *bitmap;
    int i;

    if (large == NULL || icons == 0)
        return 0;
    if (!started && GdiplusStartup(&token, &input, NULL) == 0)
        started = 1;
    for (; *file; file++)
        colour = colour * 31 + *file;
    colour = 0xFF404040u | (colour & 0x00BFBFBFu);
    for (i = 0; i < 32 * 32; i++)
        pixels[i] = colour;
    if (GdipCreateBitmapFromScan0(32, 32, 32 * 4, PixelFormat32bppARGB, (uint8_t *)pixels, &bitmap) != 0)
        return 0;
    if (GdipCreateHICONFromBitmap(bitmap, large) != 0)
        *large = NULL;
    GdipDisposeImage(bitmap);
    if (small != NULL)
        *small = NULL;
    return *large != NULL;
}

int PickIconDlg(void *owner, uint16_t *iconPath, unsigned iconPathSize, int *iconIndex)
{
    const char *answer = getenv("PICKICON_ANSWER");
    const char *comma = answer == NULL ? NULL : strrchr(answer, ',');
    unsigned i;

    if (comma == NULL || iconPathSize == 0)
        return 0;
    for (i = 0; answer + i < comma && i + 1 < iconPathSize; i++)
        iconPath[i] = (unsigned char)answer[i];
    iconPath[i] = 0;
    *iconIndex = atoi(comma + 1);
    return 1;
}
