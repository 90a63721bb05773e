/* Stand-in for the uSign300 signature pad and its driver (uSign300_32.dll, uSign300_64.dll),
   built as libuSign300_32.so and libuSign300_64.so. The pad is connected when the file named
   by USIGN300_INPUT exists; it delivers that file's points ("x y" a line, "-1 -1" pen-up)
   a few per poll, as a pen writes, and goes on with what is appended to the file. */
#include <stdio.h>
#include <stdlib.h>

typedef struct { int x, y; } POINT;

static FILE *pad;

int uSign300_Open(void)
{
    const char *name = getenv("USIGN300_INPUT");
    if (pad)
        fclose(pad);
    pad = name ? fopen(name, "r") : NULL;
    return pad != NULL;
}

int uSign300_GetPoints(POINT *points, int max)
{
    int n = 0;
    if (!pad)
        return 0;
    while (n < max && n < 4 && fscanf(pad, "%d %d", &points[n].x, &points[n].y) == 2)
        n++;
    clearerr(pad);
    return n;
}

/* Drops what the pad holds and has not delivered. */
int uSign300_ClearSignature(void)
{
    if (pad)
        fseek(pad, 0, SEEK_END);
    return 1;
}

int uSign300_Close(void)
{
    if (pad)
        fclose(pad);
    pad = NULL;
    return 1;
}
