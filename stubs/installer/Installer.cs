// Stand-in for the vendor's installer, which the update dialogs download and Program.Main starts
// when the program closes. It installs nothing: it only says that it ran, and from which path.
using System;
using System.Reflection;

internal static class Installer
{
	private static void Main()
	{
		Console.WriteLine("PDF Reducer installer stand-in ran from " + Assembly.GetExecutingAssembly().Location);
	}
}
