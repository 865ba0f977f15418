/*
 * Stand-in for the maker's PageSetupDlg.dll, built as libPageSetupDlg.so and
 * mapped by the dllmap in Selnodor.exe.config.  Only the entry points that the
 * program calls: EnumeriateFontFamilies writes this machine's font families
 * (fontconfig) to the given file as "Name:Charset" lines (UTF-8 with a BOM,
 * CRLF), the way ItiApp reads them.  Charset is the Windows charset byte of
 * the first of Japanese, Korean, Chinese, English that the font covers, else
 * DEFAULT_CHARSET (1).
 * The TWAIN scanner is a device, not had here: a plain stand-in that scans
 * with ItiProLinker's stand-in (ScanImage: the page on the glass is the image
 * file named by SELNODOR_SCANNER_IMAGE).  InitializeTwain keeps the window and
 * the path to write; BeginScan copies the page to that path and tells the
 * window the scan is done as a TWAIN driver does, posting SCANNER_SCANNED to
 * it: under Mono a window's Handle is its X window, and Mono's PostMessage is
 * a ClientMessage of the atom _SWF_PostMessageAtom holding hwnd, msg, wParam,
 * lParam, which BeginScan sends to that window over its own connection to
 * the display (DISPLAY).  Without a page it answers "not done" and the
 * caller takes its failure way.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <fontconfig/fontconfig.h>
#include <X11/Xlib.h>

#define SCANNER_SCANNED 0x0401 /* ItiWindowMessage.SCANNER_SCANNED */

/* ItiProLinker's scanner stand-in: copies the page on the glass to strOutFile; 0 = no image */
int ScanImage(const char *strOutFile, void *hWnd);

static Window s_hWnd;
static char *s_strPath;

typedef struct { const char *lang; int charset; } LangCharset;

static const LangCharset s_charsets[] = {
    { "ja", 128 }, { "ko", 129 }, { "zh-cn", 134 }, { "zh-tw", 136 }, { "en", 0 }, { NULL, 1 }
};

int EnumeriateFontFamilies(const char *szTargetPath)
{
    FcPattern *pattern;
    FcObjectSet *objects;
    FcFontSet *fonts;
    FILE *fp;
    int i, nLines = 0;

    if (!FcInit() || (fp = fopen(szTargetPath, "wb")) == NULL)
        return 0;
    fputs("\xEF\xBB\xBF", fp);
    pattern = FcPatternCreate();
    objects = FcObjectSetBuild(FC_FAMILY, FC_LANG, (char *)0);
    fonts = FcFontList(NULL, pattern, objects);
    for (i = 0; fonts != NULL && i < fonts->nfont; i++)
    {
        FcChar8 *family;
        FcLangSet *langs = NULL;
        const LangCharset *lc;

        if (FcPatternGetString(fonts->fonts[i], FC_FAMILY, 0, &family) != FcResultMatch)
            continue;
        FcPatternGetLangSet(fonts->fonts[i], FC_LANG, 0, &langs);
        for (lc = s_charsets; lc->lang != NULL; lc++)
        {
            if (langs != NULL && FcLangSetHasLang(langs, (const FcChar8 *)lc->lang) == FcLangEqual)
                break;
        }
        fprintf(fp, "%s:%d\r\n", (const char *)family, lc->charset);
        nLines++;
    }
    if (fonts != NULL)
        FcFontSetDestroy(fonts);
    FcObjectSetDestroy(objects);
    FcPatternDestroy(pattern);
    fclose(fp);
    return nLines;
}

/* TWAIN: keeps the window to tell and the file to scan into (the C BOOL is an int) */
int InitializeTwain(void *hWnd, const char *strPath)
{
    free(s_strPath);
    s_hWnd = (Window)hWnd;
    s_strPath = strdup(strPath);
    return s_strPath != NULL;
}

int DeinitializeTwain(void)
{
    free(s_strPath);
    s_strPath = NULL;
    return 1;
}

int SelectTwain(void *hWnd)
{
    (void)hWnd;
    return 0;
}

/* scans the page into the kept file and posts SCANNER_SCANNED to the kept window: 0 = not done */
int BeginScan(void)
{
    XEvent ev;
    Display *display;
    int bDone;

    if (s_strPath == NULL || !ScanImage(s_strPath, (void *)s_hWnd) || (display = XOpenDisplay(NULL)) == NULL)
        return 0;
    memset(&ev, 0, sizeof ev);
    ev.xclient.type = ClientMessage;
    ev.xclient.window = s_hWnd;
    ev.xclient.message_type = XInternAtom(display, "_SWF_PostMessageAtom", False);
    ev.xclient.format = 32;
    ev.xclient.data.l[0] = (long)s_hWnd;
    ev.xclient.data.l[1] = SCANNER_SCANNED;
    bDone = XSendEvent(display, s_hWnd, False, NoEventMask, &ev) != 0;
    XCloseDisplay(display);
    return bDone;
}

int GetTwainState(void)
{
    return 0;
}

int FilterTwainMessage(void *lpmsg)
{
    (void)lpmsg;
    return 0;
}
