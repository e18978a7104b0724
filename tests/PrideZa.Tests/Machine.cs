using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace PrideZa.Tests;

/// <summary>
/// Points the stand-ins at a .reg file and an SMBIOS table that a test writes.
/// </summary>
internal static class Machine
{
    // Environment.SetEnvironmentVariable does not reach the C library's getenv on Linux.
    [DllImport("libc.so.6")]
    private static extern int setenv(string name, string value, int overwrite);

    public static void Registry(string text)
    {
        var file = Path.GetTempFileName();
        File.WriteAllText(file, "Windows Registry Editor Version 5.00\r\n\r\n" + text);
        Environment.SetEnvironmentVariable("PRIDEZA_REGISTRY", file);
    }

    public static void Smbios(params byte[][] structures)
    {
        var file = Path.GetTempFileName();
        File.WriteAllBytes(file, structures.SelectMany(s => s).ToArray());
        setenv("PRIDEZA_SMBIOS", file, 1);
    }
}
