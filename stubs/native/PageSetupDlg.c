/*
 * Stand-in for the maker's PageSetupDlg.dll, built as libPageSetupDlg.so and
 * mapped by the dllmap in Selnodor.exe.config.  Only the entry points that the
 * program calls: EnumeriateFontFamilies writes this machine's font families
 * (fontconfig) to the given file as "Name:Charset" lines (UTF-8 with a BOM,
 * CRLF), the way ItiApp reads them.  Charset is the Windows charset byte of
 * the first of Japanese, Korean, Chinese, English that the font covers, else
 * DEFAULT_CHARSET (1).
 * The TWAIN scanner entry points are a plain stand-in: no scanner is had
 * here, so InitializeTwain and BeginScan answer "not done" and the caller
 * takes its failure way.
 */
#include <stdio.h>
#include <fontconfig/fontconfig.h>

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

/* TWAIN: no scanner here (the C BOOL is an int) */
int InitializeTwain(void *hWnd, const char *strPath)
{
    (void)hWnd;
    (void)strPath;
    return 0;
}

int DeinitializeTwain(void)
{
    return 1;
}

int SelectTwain(void *hWnd)
{
    (void)hWnd;
    return 0;
}

int BeginScan(void)
{
    return 0;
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
