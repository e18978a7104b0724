/*
 * Checks SystemInfo's readers against registry exports from Machine.Registry and raw SMBIOS tables
 * from Machine.Smbios, each pointed to through an environment variable. Device builds the memory
 * structures for those tables.
 */
using System;
using System.Linq;
using System.Text;
using PrideZa.Engine;
using Xunit;

namespace PrideZa.Tests;

public class SystemInfoTests
{
    private const string Nt = @"[HKEY_LOCAL_MACHINE\SOFTWARE\Microsoft\Windows NT\CurrentVersion]";
    /// <summary>
    /// No closing bracket: each test appends a subkey name and the bracket.
    /// </summary>
    private const string Display = @"[HKEY_LOCAL_MACHINE\SYSTEM\CurrentControlSet\Control\Class\{4d36e968-e325-11ce-bfc1-08002be10318}";

    [Fact]
    public void WindowsNamesElevenFromItsBuild()
    {
        Machine.Registry(Nt + "\r\n\"ProductName\"=\"Windows 10 Pro\"\r\n\"DisplayVersion\"=\"23H2\"\r\n\"CurrentBuild\"=\"22631\"\r\n\"UBR\"=dword:00000f28\r\n");
        // Build 22631 turns the product name into Windows 11, and the UBR dword 0xF28 appears as
        // .3880 after the build.
        Assert.Equal("Windows 11 Pro 23H2 · 22631.3880", SystemInfo.Windows());

        Machine.Registry(Nt + "\r\n\"ProductName\"=\"Windows 10 Pro\"\r\n\"CurrentBuild\"=\"19045\"\r\n");
        // Build 19045 keeps the name, and with no DisplayVersion or UBR only the build follows it.
        Assert.Equal("Windows 10 Pro · 19045", SystemInfo.Windows());
    }

    [Fact]
    public void ProcessorFoldsWhiteSpace()
    {
        Machine.Registry("[HKEY_LOCAL_MACHINE\\HARDWARE\\DESCRIPTION\\System\\CentralProcessor\\0]\r\n\"ProcessorNameString\"=\" Intel(R) Core(TM)   i9-13900K\t CPU \"\r\n");
        Assert.Equal("Intel(R) Core(TM) i9-13900K CPU", SystemInfo.Processor());
    }

    [Fact]
    public void VideoCardsKeepsEachPhysicalAdapterOnce()
    {
        Machine.Registry(string.Concat(
            new[] { ("0000", "NVIDIA GeForce RTX 4070"), ("0001", "NVIDIA GeForce RTX 4070"), ("0002", "Microsoft Basic Display Adapter"),
                    ("0003", "Intel(R) UHD Graphics 770"), ("Properties", "Ghost") }
            .Select(k => $"{Display}\\{k.Item1}]\r\n\"DriverDesc\"=\"{k.Item2}\"\r\n\r\n")));
        // The repeated name, the basic display adapter and the Properties subkey are left out; the
        // rest are joined with " + ".
        Assert.Equal("NVIDIA GeForce RTX 4070 + Intel(R) UHD Graphics 770", SystemInfo.VideoCards());
    }

    [Fact]
    public void MemoryTypeComesFromTheFirstPopulatedDevice()
    {
        // Type 127 with length 4 ends the table: a four-byte header, then an empty string-set.
        var end = new byte[] { 127, 4, 0, 0, 0, 0 };
        // The first slot has size 0 and is skipped; the second, with size 16384 and type 34, gives
        // DDR5.
        Machine.Smbios(Device(0, 26, "DIMM 0\0BANK 0"), Device(16384, 34, "DIMM 1"), end);
        Assert.Equal("DDR5", SystemInfo.MemoryType());

        Machine.Smbios(Device(0, 26, ""), Device(8192, 2, "DIMM 1"), end);
        // The first populated device decides even when its type gives no name.
        Assert.Equal("", SystemInfo.MemoryType());
    }

    /// <summary>
    /// An SMBIOS type 17 (Memory Device) structure with its size, memory type and string-set.
    /// </summary>
    private static byte[] Device(ushort size, byte type, string strings)
    {
        var formatted = new byte[0x28];
        formatted[0] = 17;
        formatted[1] = 0x28;
        BitConverter.GetBytes(size).CopyTo(formatted, 0x0C);
        formatted[0x12] = type;
        // Two nulls end the string-set; with no strings, they form an empty set.
        return formatted.Concat(Encoding.ASCII.GetBytes(strings + "\0\0")).ToArray();
    }
}
