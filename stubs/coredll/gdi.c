/*
 * Stand-in for the GDI calls of the Windows CE coredll.dll (not the real one), part of the same
 * libcoredll.so. There is no CE window system or device context here, so this is a plain
 * stand-in: it keeps the pen and raster mode that the controls select into a device context and
 * answers as GDI would, but draws nothing (the controls' dotted focus frame is not shown).
 * GetCapture answers that no CE window has the capture.
 */
#include <stdint.h>
#include <stdlib.h>

struct pen { int style, width, color; };
struct dc { void *hwnd; struct pen *pen; int rop; };

void *GetCapture(void) { return NULL; }

void *GetDC(void *hwnd)
{
    struct dc *dc = calloc(1, sizeof *dc);
    dc->hwnd = hwnd;
    dc->rop = 13; /* R2_COPYPEN */
    return dc;
}

int ReleaseDC(void *hwnd, struct dc *dc)
{
    if (dc == NULL || dc->hwnd != hwnd)
        return 0;
    free(dc);
    return 1;
}

void *CreatePen(int style, int width, int color)
{
    struct pen *p = malloc(sizeof *p);
    p->style = style;
    p->width = width;
    p->color = color;
    return p;
}

void *SelectObject(struct dc *dc, struct pen *pen)
{
    struct pen *old;
    if (dc == NULL)
        return NULL;
    old = dc->pen;
    dc->pen = pen;
    return old;
}

int DeleteObject(struct pen *pen)
{
    if (pen == NULL)
        return 0;
    free(pen);
    return 1;
}

int SetROP2(struct dc *dc, int rop)
{
    int old;
    if (dc == NULL)
        return 0;
    old = dc->rop;
    dc->rop = rop;
    return old;
}

int Polyline(struct dc *dc, const int *points, int count)
{
    return dc != NULL && points != NULL && count > 1;
}
