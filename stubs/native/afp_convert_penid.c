/*
 * Stand-in for the pen vendor's library afp_convert_penid.dll, built as libafp_convert_penid.so,
 * which Mono finds beside the programs. It converts between a pen's numeric id and its serial
 * string. The vendor's scheme is not known; this one is chosen here: the serial is the id's
 * sixteen hexadecimal digits, upper case, in four groups of four joined by '-'
 * (id 0x0123456789ABCDEF <-> "0123-4567-89AB-CDEF"). Reading accepts either case, with or
 * without the dashes. Both return 0 on success and 1 when the arguments can't be used.
 */
#include <stdint.h>
#include <stdio.h>

uint32_t penIdToSerial(uint64_t id, char *serial, uint32_t size)
{
    if (!serial || size < 20) return 1;
    snprintf(serial, size, "%04X-%04X-%04X-%04X", (unsigned)(id >> 48) & 0xFFFF,
             (unsigned)(id >> 32) & 0xFFFF, (unsigned)(id >> 16) & 0xFFFF, (unsigned)id & 0xFFFF);
    return 0;
}

uint32_t penSerialToId(const char *serial, uint64_t *id)
{
    uint64_t v = 0;
    int digits = 0;
    const char *p;
    if (!serial || !id) return 1;
    for (p = serial; *p; p++) {
        int d = *p >= '0' && *p <= '9' ? *p - '0' : *p >= 'A' && *p <= 'F' ? *p - 'A' + 10
              : *p >= 'a' && *p <= 'f' ? *p - 'a' + 10 : -1;
        if (*p == '-') continue;
        if (d < 0 || ++digits > 16) return 1;
        v = v << 4 | (uint64_t)d;
    }
    if (digits != 16) return 1;
    *id = v;
    return 0;
}
