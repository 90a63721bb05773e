/* Stand-in for the few Win32 calls that uSign300.cs declares (user32, gdi32, kernel32), built
   as libwin32.so: a DC is a GC on the X window that Mono's Control.Handle is, pens and lines
   are drawn for real with Xlib, and GetBinaryType reads the PE header. */
#include <X11/Xlib.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int x, y; } POINT;
typedef struct { int style, width; unsigned color; } PEN;
typedef struct { Window window; GC gc; PEN *pen; int x, y; } DC;

static Display *display;

/* COLORREF is 0x00BBGGRR; a TrueColor pixel is 0xRRGGBB. */
static unsigned long pixel(unsigned color)
{
    return (color & 0xff) << 16 | (color & 0xff00) | (color >> 16 & 0xff);
}

DC *GetDC(Window window)
{
    DC *dc = calloc(1, sizeof(DC));
    if (!display)
        display = XOpenDisplay(NULL);
    dc->window = window;
    dc->gc = XCreateGC(display, window, 0, NULL);
    return dc;
}

int ReleaseDC(Window window, DC *dc)
{
    XFreeGC(display, dc->gc);
    free(dc);
    XFlush(display);
    return 1;
}

PEN *CreatePen(int style, int width, unsigned color)
{
    PEN *pen = malloc(sizeof(PEN));
    pen->style = style;
    pen->width = width;
    pen->color = color;
    return pen;
}

PEN *SelectObject(DC *dc, PEN *pen)
{
    PEN *previous = dc->pen;
    if (pen)
    {
        XSetLineAttributes(display, dc->gc, pen->width, LineSolid, CapRound, JoinRound);
        XSetForeground(display, dc->gc, pixel(pen->color));
    }
    dc->pen = pen;
    return previous;
}

int MoveToEx(DC *dc, int x, int y, POINT *previous)
{
    if (previous)
    {
        previous->x = dc->x;
        previous->y = dc->y;
    }
    dc->x = x;
    dc->y = y;
    return 1;
}

int LineTo(DC *dc, int x, int y)
{
    XDrawLine(display, dc->window, dc->gc, dc->x, dc->y, x, y);
    dc->x = x;
    dc->y = y;
    return 1;
}

unsigned SetPixel(DC *dc, int x, int y, unsigned color)
{
    XSetForeground(display, dc->gc, pixel(color));
    XDrawPoint(display, dc->window, dc->gc, x, y);
    if (dc->pen)
        XSetForeground(display, dc->gc, pixel(dc->pen->color));
    return color;
}

/* SCS_32BIT_BINARY (0) for a PE32 image, SCS_64BIT_BINARY (6) for PE32+. */
int GetBinaryType(const char *name, unsigned *type)
{
    unsigned char h[4096];
    unsigned long pe;
    FILE *f = fopen(name, "rb");
    size_t n = f ? fread(h, 1, sizeof h, f) : 0;
    if (f)
        fclose(f);
    if (n < 64 || h[0] != 'M' || h[1] != 'Z')
        return 0;
    pe = h[60] | h[61] << 8 | h[62] << 16 | (unsigned long)h[63] << 24;
    if (pe + 26 > n || memcmp(h + pe, "PE\0\0", 4))
        return 0;
    *type = (h[pe + 24] | h[pe + 25] << 8) == 0x20b ? 6 : 0;
    return 1;
}
