/*
 * Plain stand-in for the maker's ItiProLinker.dll (old-format converter and
 * scanner link), built as libItiProLinker.so and mapped by the dllmap in
 * Selnodor.exe.config.  The old tp2/tp3/td2 and .sid formats are outside
 * formats and the scanner is a device, neither had here: each entry point the
 * program calls answers "not done", so the calling code goes its failure way
 * (file not opened, no image scanned) and carries on.
 */

/* converts an old-version form file to XML: 1 = converted; never here */
int OpenOldVersinFile(const char *strOpenFileName, const char *strTmpXmlFile)
{
    (void)strOpenFileName;
    (void)strTmpXmlFile;
    return 0;
}

/* converts an old table file (.sid) to XML: 0 = failed; always here */
int OpenOldTableFile(const char *strOpenFileName, const char *strTmpXmlFile)
{
    (void)strOpenFileName;
    (void)strTmpXmlFile;
    return 0;
}

/* scans a page into strOutFile: 0 = no image; no scanner here */
int ScanImage(const char *strOutFile, void *hWnd)
{
    (void)strOutFile;
    (void)hWnd;
    return 0;
}

/* lets the user choose a scanner: none here */
int SelectScanner(void)
{
    return 0;
}
