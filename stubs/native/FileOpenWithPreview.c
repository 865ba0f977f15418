/*
 * Stand-in for the maker's FileOpenWithPreview.dll (Windows printer/page setup
 * helper), built as libFileOpenWithPreview.so and mapped by the dllmap in
 * Selnodor.exe.config.  Only the entry points that the program calls:
 *   GetInitialEnvironment  answers this machine's default printer (CUPS, read
 *                          through libcups.so.2 at run time) in pgset_out.XML
 *                          and writes the devmode/devnames files;
 *   SetInitialEnvironment  writes the same files for the Set_* values asked;
 *   GetAvailableMemory     free physical memory in bytes.
 * The XML is what ItiDocument.CS writes (pgset_in.XML) and reads back.
 * Paper, orientation and source are Windows DMPAPER_/DMORIENT_/DMBIN_ codes,
 * the RawKind values the C# side matches.  No printer: empty name, A4.
 */
#include <ctype.h>
#include <dlfcn.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

#define DMPAPER_A4 9
#define DMORIENT_PORTRAIT 1
#define DMORIENT_LANDSCAPE 2
#define DMBIN_AUTO 7

typedef struct { const char *key; int code; } Code;

/* CUPS/PPD media and input slot names -> DMPAPER_ / DMBIN_ codes */
static const Code s_papers[] = {
    { "letter", 1 }, { "tabloid", 3 }, { "ledger", 4 }, { "legal", 5 }, { "executive", 7 },
    { "a3", 8 }, { "a4", 9 }, { "a5", 11 }, { "b4", 12 }, { "b5", 13 }, { "hagaki", 43 },
    { "postcard", 43 }, { NULL, 0 }
};
static const Code s_sources[] = {
    { "upper", 1 }, { "top", 1 }, { "lower", 2 }, { "bottom", 2 }, { "middle", 3 },
    { "manual", 4 }, { "envelope", 5 }, { "auto", 7 }, { "large-capacity", 11 }, { NULL, 0 }
};

/* libcups types, as in <cups/cups.h> */
typedef struct { char *name; char *value; } cups_option_t;
typedef struct { char *name; char *instance; int is_default; int num_options; cups_option_t *options; } cups_dest_t;

/* Win32 DEVMODEA, as the devmode file holds it */
#pragma pack(push, 1)
typedef struct
{
    char dmDeviceName[32];
    uint16_t dmSpecVersion, dmDriverVersion, dmSize, dmDriverExtra;
    uint32_t dmFields;
    int16_t dmOrientation, dmPaperSize, dmPaperLength, dmPaperWidth, dmScale, dmCopies, dmDefaultSource, dmPrintQuality;
    int16_t dmColor, dmDuplex, dmYResolution, dmTTOption, dmCollate;
    char dmFormName[32];
    uint16_t dmLogPixels;
    uint32_t dmRest[13];
} DEVMODEA;
#pragma pack(pop)

/* code of the first table key that NAME (first item of a comma list) is, or holds as a "_key_" part */
static int LookupCode(const Code *table, const char *name, int nDefault)
{
    char szName[128], szPart[160];
    size_t i;
    if (name == NULL)
        return nDefault;
    for (i = 0; name[i] != '\0' && name[i] != ',' && i < sizeof(szName) - 1; i++)
        szName[i] = (char)tolower((unsigned char)name[i]);
    szName[i] = '\0';
    for (; table->key != NULL; table++)
    {
        snprintf(szPart, sizeof(szPart), "_%s_", table->key);
        if (strcmp(szName, table->key) == 0 || strstr(szName, szPart) != NULL)
            return table->code;
    }
    return nDefault;
}

/* text of <tag>...</tag> in the file's text, entities decoded; NULL when absent */
static char *ReadXmlValue(const char *text, const char *tag)
{
    char szOpen[64], szClose[64];
    const char *start, *end;
    char *value, *out;
    snprintf(szOpen, sizeof(szOpen), "<%s>", tag);
    snprintf(szClose, sizeof(szClose), "</%s>", tag);
    start = strstr(text, szOpen);
    if (start == NULL)
        return NULL;
    start += strlen(szOpen);
    end = strstr(start, szClose);
    if (end == NULL)
        return NULL;
    value = out = calloc(1, end - start + 1);
    while (start < end)
    {
        if (strncmp(start, "&amp;", 5) == 0) { *out++ = '&'; start += 5; }
        else if (strncmp(start, "&lt;", 4) == 0) { *out++ = '<'; start += 4; }
        else if (strncmp(start, "&gt;", 4) == 0) { *out++ = '>'; start += 4; }
        else if (strncmp(start, "&quot;", 6) == 0) { *out++ = '"'; start += 6; }
        else if (strncmp(start, "&apos;", 6) == 0) { *out++ = '\''; start += 6; }
        else *out++ = *start++;
    }
    return value;
}

static char *ReadTextFile(const char *path)
{
    FILE *fp = fopen(path, "rb");
    char *text;
    long len;
    if (fp == NULL)
        return NULL;
    fseek(fp, 0, SEEK_END);
    len = ftell(fp);
    fseek(fp, 0, SEEK_SET);
    text = calloc(1, len + 1);
    if (fread(text, 1, len, fp) != (size_t)len)
        text[0] = '\0';
    fclose(fp);
    return text;
}

static void WriteXmlText(FILE *fp, const char *s)
{
    for (; *s != '\0'; s++)
    {
        if (*s == '&') fputs("&amp;", fp);
        else if (*s == '<') fputs("&lt;", fp);
        else if (*s == '>') fputs("&gt;", fp);
        else fputc(*s, fp);
    }
}

/* writes the devmode and devnames files named in the request and the answer XML */
static int WriteEnvironment(const char *text, const char *lpstrWriteXmlPath, const char *printer, int nPaper, int nOrientation, int nSource, int bDefault)
{
    char *devModePath = ReadXmlValue(text, "DevModePath");
    char *devNamePath = ReadXmlValue(text, "DevNamePath");
    const char *formName = "";
    const Code *paper;
    DEVMODEA dm;
    FILE *fp;
    int nResult = 1;

    for (paper = s_papers; paper->key != NULL; paper++)
    {
        if (paper->code == nPaper)
        {
            formName = paper->key;
            break;
        }
    }
    memset(&dm, 0, sizeof(dm));
    strncpy(dm.dmDeviceName, printer, sizeof(dm.dmDeviceName) - 1);
    dm.dmSpecVersion = 0x0401;
    dm.dmSize = sizeof(dm);
    dm.dmFields = 0x1 | 0x2 | 0x100 | 0x200 | 0x10000;  /* orientation, paper size, copies, source, form name */
    dm.dmOrientation = (int16_t)nOrientation;
    dm.dmPaperSize = (int16_t)nPaper;
    dm.dmCopies = 1;
    dm.dmDefaultSource = (int16_t)nSource;
    snprintf(dm.dmFormName, sizeof(dm.dmFormName), "%s", formName);
    dm.dmFormName[0] = (char)toupper((unsigned char)dm.dmFormName[0]);
    if (devModePath != NULL && (fp = fopen(devModePath, "wb")) != NULL)
    {
        fwrite(&dm, sizeof(dm), 1, fp);
        fclose(fp);
    }
    else
        nResult = 0;

    /* DEVNAMES: offsets (in chars) of driver, device and port names, then the default flag */
    if (devNamePath != NULL && (fp = fopen(devNamePath, "wb")) != NULL)
    {
        static const char szDriver[] = "cups";
        uint16_t header[4];
        header[0] = 8;
        header[1] = (uint16_t)(header[0] + sizeof(szDriver));
        header[2] = (uint16_t)(header[1] + strlen(printer) + 1);
        header[3] = bDefault ? 1 : 0;
        fwrite(header, sizeof(header), 1, fp);
        fwrite(szDriver, sizeof(szDriver), 1, fp);
        fwrite(printer, strlen(printer) + 1, 1, fp);
        fputc('\0', fp);
        fclose(fp);
    }
    else
        nResult = 0;

    if ((fp = fopen(lpstrWriteXmlPath, "wb")) != NULL)
    {
        fputs("\xEF\xBB\xBF<?xml version=\"1.0\" encoding=\"utf-8\"?>\r\n<SampleTest>\r\n   <DeviceName>", fp);
        WriteXmlText(fp, printer);
        fprintf(fp, "</DeviceName>\r\n   <PageSize>%d</PageSize>\r\n   <Orientation>%d</Orientation>\r\n"
                    "   <PageSource>%d</PageSource>\r\n</SampleTest>", nPaper, nOrientation, nSource);
        fclose(fp);
    }
    else
        nResult = 0;
    free(devModePath);
    free(devNamePath);
    return nResult;
}

int GetInitialEnvironment(const char *lpstrReadXmlPath, const char *lpstrWriteXmlPath)
{
    int (*pGetDests)(cups_dest_t **);
    void (*pFreeDests)(int, cups_dest_t *);
    const char *(*pGetOption)(const char *, int, cups_option_t *);
    void *hCups = dlopen("libcups.so.2", RTLD_LAZY);
    cups_dest_t *dests = NULL;
    int nDests = 0, i, nResult;
    char szPrinter[256] = "";
    int nPaper = DMPAPER_A4, nOrientation = DMORIENT_PORTRAIT, nSource = DMBIN_AUTO;
    char *text = ReadTextFile(lpstrReadXmlPath);

    if (text == NULL)
        return 0;
    if (hCups != NULL)
    {
        pGetDests = (int (*)(cups_dest_t **))dlsym(hCups, "cupsGetDests");
        pFreeDests = (void (*)(int, cups_dest_t *))dlsym(hCups, "cupsFreeDests");
        pGetOption = (const char *(*)(const char *, int, cups_option_t *))dlsym(hCups, "cupsGetOption");
        if (pGetDests != NULL && pFreeDests != NULL && pGetOption != NULL)
        {
            nDests = pGetDests(&dests);
            for (i = 0; i < nDests; i++)
            {
                const char *value;
                cups_dest_t *dest = &dests[i];
                if (!dest->is_default)
                    continue;
                snprintf(szPrinter, sizeof(szPrinter), "%s", dest->name);
                nPaper = LookupCode(s_papers, pGetOption("media", dest->num_options, dest->options), DMPAPER_A4);
                value = pGetOption("orientation-requested", dest->num_options, dest->options);
                nOrientation = (value != NULL && atoi(value) == 4) ? DMORIENT_LANDSCAPE : DMORIENT_PORTRAIT;
                value = pGetOption("media-source", dest->num_options, dest->options);
                nSource = LookupCode(s_sources, value != NULL ? value : pGetOption("InputSlot", dest->num_options, dest->options), DMBIN_AUTO);
                break;
            }
            pFreeDests(nDests, dests);
        }
        dlclose(hCups);
    }
    nResult = WriteEnvironment(text, lpstrWriteXmlPath, szPrinter, nPaper, nOrientation, nSource, 1);
    free(text);
    return nResult;
}

int SetInitialEnvironment(const char *lpstrReadXmlPath, const char *lpstrWriteXmlPath)
{
    char *text = ReadTextFile(lpstrReadXmlPath);
    char *printer, *paper, *orientation, *source;
    int nResult;

    if (text == NULL)
        return 0;
    printer = ReadXmlValue(text, "Set_PrinterName");
    paper = ReadXmlValue(text, "Set_PageIndex");
    orientation = ReadXmlValue(text, "Set_PageOrientation");
    source = ReadXmlValue(text, "Set_PageSource");
    nResult = WriteEnvironment(text, lpstrWriteXmlPath, printer != NULL ? printer : "",
                               paper != NULL ? atoi(paper) : DMPAPER_A4,
                               orientation != NULL ? atoi(orientation) : DMORIENT_PORTRAIT,
                               source != NULL ? atoi(source) : DMBIN_AUTO, 0);
    free(printer);
    free(paper);
    free(orientation);
    free(source);
    free(text);
    return nResult;
}

/* free physical memory in bytes (MemAvailable), at most 4 GB - 1 as the 32-bit answer allows */
uint32_t GetAvailableMemory(void)
{
    unsigned long long ullBytes = (unsigned long long)sysconf(_SC_AVPHYS_PAGES) * (unsigned long long)sysconf(_SC_PAGESIZE);
    unsigned long long ullKb;
    char szLine[256];
    FILE *fp = fopen("/proc/meminfo", "r");

    if (fp != NULL)
    {
        while (fgets(szLine, sizeof(szLine), fp) != NULL)
        {
            if (sscanf(szLine, "MemAvailable: %llu kB", &ullKb) == 1)
            {
                ullBytes = ullKb * 1024ULL;
                break;
            }
        }
        fclose(fp);
    }
    return ullBytes > 0xFFFFFFFFULL ? 0xFFFFFFFFu : (uint32_t)ullBytes;
}
