/* Stand-in for Windows' shlwapi.dll IsOS (ordinal 437), which LicenseManager.OsEdition calls.
   Built into libshlwapi.so beside pdfReducer.exe and mapped by app.config. No Windows
   feature is present here, so every query answers 0 (in particular: no server edition). */
int IsOS(int feature)
{
	(void)feature;
	return 0;
}
