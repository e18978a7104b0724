/* Stand-in for the two kernel32 functions that SystemInfo calls, built off Windows into PrideZa's
   output as libkernel32.dll.so, the name .NET probes for "kernel32.dll" on Linux. Memory comes
   from sysconf; the SMBIOS table from the file that PRIDEZA_SMBIOS names, else from
   /sys/firmware/dmi/tables/DMI. */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

int GetPhysicallyInstalledSystemMemory(uint64_t *kilobytes)
{
    long pages = sysconf(_SC_PHYS_PAGES);
    long page_size = sysconf(_SC_PAGESIZE);
    if (kilobytes == NULL || pages <= 0 || page_size <= 0)
    {
        return 0;
    }

    *kilobytes = (uint64_t)pages * (uint64_t)page_size / 1024;
    return 1;
}

/* For 'RSMB' gives a RawSMBIOSData block: four zero version bytes, the table's length as a 32-bit
   number, then the table. With no buffer or one too small nothing is copied and the size needed
   is returned; 0 when there is no table or for another provider. */
uint32_t GetSystemFirmwareTable(uint32_t provider, uint32_t id, uint8_t *buffer, uint32_t size)
{
    const char *path = getenv("PRIDEZA_SMBIOS");
    uint8_t chunk[4096], *table = NULL;
    size_t length = 0, count;
    uint32_t table_length, needed;
    FILE *file;

    (void)id;
    if (provider != 0x52534D42)
    {
        return 0;
    }

    file = fopen(path != NULL && *path != '\0' ? path : "/sys/firmware/dmi/tables/DMI", "rb");
    if (file == NULL)
    {
        return 0;
    }

    while ((count = fread(chunk, 1, sizeof chunk, file)) > 0)
    {
        uint8_t *grown = realloc(table, length + count);
        if (grown == NULL)
        {
            free(table);
            fclose(file);
            return 0;
        }

        table = grown;
        memcpy(table + length, chunk, count);
        length += count;
    }

    fclose(file);
    table_length = (uint32_t)length;
    needed = table_length + 8;
    if (length > 0 && buffer != NULL && size >= needed)
    {
        memset(buffer, 0, 4);
        memcpy(buffer + 4, &table_length, 4);
        memcpy(buffer + 8, table, length);
    }

    free(table);
    return length > 0 ? needed : 0;
}
