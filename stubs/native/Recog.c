/*
 * Stand-in for the maker's Recog.dll, built as libRecog.so and mapped by the
 * dllmap in Selnodor.exe.config.  RecognizeRectangleOfImageFile finds the
 * rectangle boxes (frames drawn in dark lines) inside a region of an
 * uncompressed device-independent bitmap (.bmp, 1/4/8/24/32 bits), writes one
 * "left,top,right,bottom" line per box (image pixels, right/bottom exclusive)
 * to the out file, and answers how many it wrote.  0 when the image cannot be
 * read.
 */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

typedef struct { int x, y, width, height; } Region;  /* System.Drawing.Rectangle */

#define MIN_BOX 8          /* smaller boxes are noise (the caller drops <= 5) */
#define MIN_COVER 90       /* percent of each side that must be line */

static uint32_t Le32(const unsigned char *p) { return p[0] | (p[1] << 8) | (p[2] << 16) | ((uint32_t)p[3] << 24); }
static uint16_t Le16(const unsigned char *p) { return (uint16_t)(p[0] | (p[1] << 8)); }

/* 1 for a dark pixel at (x, y) of the file's top-down image */
static int IsDark(int nWidth, int nHeight, int nBits, const unsigned char *pixels, const unsigned char *palette, int x, int y)
{
    size_t stride = ((size_t)nWidth * nBits + 31) / 32 * 4;
    const unsigned char *row = pixels + stride * (size_t)(nHeight > 0 ? nHeight - 1 - y : y);
    const unsigned char *bgr;
    if (nBits >= 24)
        bgr = row + (size_t)x * (nBits / 8);
    else
    {
        int nIndex = (row[(size_t)x * nBits / 8] >> (8 - nBits - (x * nBits) % 8)) & ((1 << nBits) - 1);
        bgr = palette + nIndex * 4;
    }
    return (bgr[2] * 299 + bgr[1] * 587 + bgr[0] * 114) / 1000 < 128;
}

/* percent of the cells along one side (nCount steps from (x0,y0) by (dx,dy)) that have a pixel of label nLabel within nBand across */
static int SideCover(const int *labels, int w, int nLabel, int x0, int y0, int dx, int dy, int nCount, int ax, int ay, int nBand)
{
    int i, k, nHit = 0;
    for (i = 0; i < nCount; i++)
    {
        for (k = 0; k < nBand; k++)
        {
            if (labels[(y0 + i * dy + k * ay) * w + x0 + i * dx + k * ax] == nLabel)
            {
                nHit++;
                break;
            }
        }
    }
    return nHit * 100 / nCount;
}

int RecognizeRectangleOfImageFile(const char *strImageFileName, const char *rt, Region region)
{
    FILE *fp = fopen(strImageFileName, "rb");
    unsigned char *bmp;
    long nSize;
    int nWidth, nHeight, nBits, w, h, x, y, nLabel = 0, nFound = 0, nTop = 0, nCap;
    int *labels, *stack;
    FILE *out;

    if (fp == NULL)
        return 0;
    fseek(fp, 0, SEEK_END);
    nSize = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    bmp = malloc(nSize > 54 ? nSize : 54);
    if (nSize < 54 || fread(bmp, 1, nSize, fp) != (size_t)nSize || bmp[0] != 'B' || bmp[1] != 'M')
    {
        fclose(fp);
        free(bmp);
        return 0;
    }
    fclose(fp);
    nWidth = (int)Le32(bmp + 18);
    nHeight = (int)Le32(bmp + 22);
    nBits = Le16(bmp + 28);
    if ((Le32(bmp + 30) != 0 && !(Le32(bmp + 30) == 3 && nBits == 32)) || (nBits != 1 && nBits != 4 && nBits != 8 && nBits != 24 && nBits != 32)
        || nWidth <= 0 || nHeight == 0
        || Le32(bmp + 10) + ((size_t)nWidth * nBits + 31) / 32 * 4 * (size_t)abs(nHeight) > (size_t)nSize
        || (nBits <= 8 && 14 + Le32(bmp + 14) + 4 * (size_t)(Le32(bmp + 46) ? Le32(bmp + 46) : 1u << nBits) > (size_t)nSize))
    {
        free(bmp);
        return 0;
    }

    /* the region, clipped to the image */
    if (region.x < 0) { region.width += region.x; region.x = 0; }
    if (region.y < 0) { region.height += region.y; region.y = 0; }
    w = region.x + region.width > nWidth ? nWidth - region.x : region.width;
    h = region.y + region.height > abs(nHeight) ? abs(nHeight) - region.y : region.height;
    if (w <= 0 || h <= 0 || (out = fopen(rt, "wb")) == NULL)
    {
        free(bmp);
        return 0;
    }

    /* label the 8-connected groups of dark pixels: -1 dark, 0 light, >0 group */
    labels = malloc(sizeof(int) * (size_t)w * h);
    for (y = 0; y < h; y++)
        for (x = 0; x < w; x++)
            labels[y * w + x] = -IsDark(nWidth, nHeight, nBits, bmp + Le32(bmp + 10), bmp + 14 + Le32(bmp + 14), region.x + x, region.y + y);
    nCap = 1024;
    stack = malloc(sizeof(int) * nCap);
    for (y = 0; y < h; y++)
    {
        for (x = 0; x < w; x++)
        {
            int l = x, t = y, r = x, b = y, nBand, bw, bh;
            if (labels[y * w + x] != -1)
                continue;
            labels[y * w + x] = ++nLabel;
            stack[nTop++] = y * w + x;
            while (nTop > 0)
            {
                int p = stack[--nTop], px = p % w, py = p / w, ix, iy;
                l = px < l ? px : l; r = px > r ? px : r;
                t = py < t ? py : t; b = py > b ? py : b;
                for (iy = py - 1; iy <= py + 1; iy++)
                {
                    for (ix = px - 1; ix <= px + 1; ix++)
                    {
                        if (ix < 0 || iy < 0 || ix >= w || iy >= h || labels[iy * w + ix] != -1)
                            continue;
                        labels[iy * w + ix] = nLabel;
                        if (nTop == nCap)
                            stack = realloc(stack, sizeof(int) * (nCap *= 2));
                        stack[nTop++] = iy * w + ix;
                    }
                }
            }

            /* a box: each side's band (line width and a little skew) is line along nearly its whole length */
            bw = r - l + 1;
            bh = b - t + 1;
            if (bw < MIN_BOX || bh < MIN_BOX)
                continue;
            nBand = 2 + (bw > bh ? bw : bh) / 25;
            nBand = nBand > bw / 2 ? bw / 2 : nBand;
            nBand = nBand > bh / 2 ? bh / 2 : nBand;
            if (SideCover(labels, w, nLabel, l, t, 1, 0, bw, 0, 1, nBand) >= MIN_COVER
                && SideCover(labels, w, nLabel, l, b, 1, 0, bw, 0, -1, nBand) >= MIN_COVER
                && SideCover(labels, w, nLabel, l, t, 0, 1, bh, 1, 0, nBand) >= MIN_COVER
                && SideCover(labels, w, nLabel, r, t, 0, 1, bh, -1, 0, nBand) >= MIN_COVER)
            {
                fprintf(out, "%d,%d,%d,%d\r\n", region.x + l, region.y + t, region.x + r + 1, region.y + b + 1);
                nFound++;
            }
        }
    }
    fclose(out);
    free(stack);
    free(labels);
    free(bmp);
    return nFound;
}
