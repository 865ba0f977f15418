/*
 * Plain stand-in for the maker's ItiProLinker.dll (old-format converter and
 * scanner link), built as libItiProLinker.so and mapped by the dllmap in
 * Selnodor.exe.config.  The old tp2/tp3/td2 and .sid formats are outside
 * formats, not had here: the converters accept only a file that already holds
 * the XML the program parses (ItiDocument.ParsingXML: "<tag>value</tag>"
 * records ending "\r\r\n") and write it to the XML path, as the converter
 * writes its output; any other file is "not converted".  The scanner is a
 * device, not had here: the page on its glass is the image file named by the
 * environment variable SELNODOR_SCANNER_IMAGE, which ScanImage "scans" by
 * copying it to the path asked; without it (and for choosing a scanner) the
 * scanner entry points answer "not done", so the calling code goes its
 * failure way (no image scanned) and carries on.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

/* writes the n bytes read into buf and the rest of in to strOutFile, closes in: 1 = done */
static int CopyRest(FILE *in, char *buf, size_t nSize, size_t n, const char *strOutFile)
{
    int bDone = 1;
    FILE *out = fopen(strOutFile, "wb");
    if (out == NULL)
    {
        fclose(in);
        return 0;
    }
    for (; n > 0; n = fread(buf, 1, nSize, in))
        bDone &= fwrite(buf, 1, n, out) == n;
    fclose(in);
    return (fclose(out) == 0) & bDone;
}

/* copies an old file that already holds the XML to strTmpXmlFile: 1 = done, 0 = not XML or not written */
static int CopyXmlFile(const char *strOpenFileName, const char *strTmpXmlFile)
{
    char buf[4096];
    size_t n, nSkip = 0;
    FILE *in = fopen(strOpenFileName, "rb");
    if (in == NULL)
        return 0;
    n = fread(buf, 1, sizeof buf, in);
    if (n >= 3 && memcmp(buf, "\xEF\xBB\xBF", 3) == 0)
        nSkip = 3;
    if (n <= nSkip || buf[nSkip] != '<')
    {
        fclose(in);
        return 0;
    }
    return CopyRest(in, buf, sizeof buf, n, strTmpXmlFile);
}

/* converts an old-version form file to XML: 1 = converted */
int OpenOldVersinFile(const char *strOpenFileName, const char *strTmpXmlFile)
{
    return CopyXmlFile(strOpenFileName, strTmpXmlFile);
}

/* converts an old table file (.sid) to XML: 0 = failed */
int OpenOldTableFile(const char *strOpenFileName, const char *strTmpXmlFile)
{
    return CopyXmlFile(strOpenFileName, strTmpXmlFile);
}

/* scans a page into strOutFile: the image file SELNODOR_SCANNER_IMAGE names; 0 = no image */
int ScanImage(const char *strOutFile, void *hWnd)
{
    char buf[4096];
    const char *strGlass = getenv("SELNODOR_SCANNER_IMAGE");
    FILE *in = strGlass != NULL && *strGlass != '\0' ? fopen(strGlass, "rb") : NULL;
    (void)hWnd;
    if (in == NULL)
        return 0;
    return CopyRest(in, buf, sizeof buf, fread(buf, 1, sizeof buf, in), strOutFile);
}

/* lets the user choose a scanner: none here */
int SelectScanner(void)
{
    return 0;
}
