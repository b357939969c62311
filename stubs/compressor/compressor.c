/*
 * Stand-in for a compressor plug-in (COMPRESSOR_<guid>.dll) on Linux: a real lossless
 * compression of the element bytes with zlib's deflate, for all five element types. It exports
 * the C interface that BELLAVIA.COMPRESSION.CompressorProxy (BellaViaDataCompression) writes
 * down. A compressed block is the element count (8 bytes, little-endian) followed by the zlib
 * stream of the elements' bytes.
 */
#include <stdint.h>
#include <string.h>
#include <zlib.h>

enum { TYPE_INT32 = 1, TYPE_UINT32 = 2, TYPE_INT64 = 3, TYPE_SINGLE = 4, TYPE_DOUBLE = 5 };

static int64_t element_size(int32_t type)
{
    switch (type) {
    case TYPE_INT32: case TYPE_UINT32: case TYPE_SINGLE: return 4;
    case TYPE_INT64: case TYPE_DOUBLE: return 8;
    default: return 0;
    }
}

const char *Compressor_GetDescription(void)
{
    return "zlib deflate (stand-in plug-in)";
}

int32_t Compressor_Supports(int32_t type)
{
    return element_size(type) != 0;
}

int64_t Compressor_Compress(int32_t type, const void *data, int64_t count, uint8_t *output, int64_t outputSize)
{
    int64_t size = element_size(type);
    uLongf written;
    uint64_t n = (uint64_t)count;
    int i;
    if (0 == size || count < 0)
        return -1;
    written = compressBound((uLong)(count * size));
    if (NULL == output || outputSize < (int64_t)written + 8)
        return (int64_t)written + 8;
    for (i = 0; i < 8; ++i)
        output[i] = (uint8_t)(n >> (8 * i));
    if (Z_OK != compress2(output + 8, &written, (const Bytef *)data, (uLong)(count * size), Z_BEST_COMPRESSION))
        return -1;
    return (int64_t)written + 8;
}

int64_t Compressor_Decompress(int32_t type, const uint8_t *data, int64_t size, void *output, int64_t outputCount)
{
    int64_t elementSize = element_size(type);
    uint64_t count = 0;
    uLongf length;
    int i;
    if (0 == elementSize || size < 8)
        return -1;
    for (i = 0; i < 8; ++i)
        count |= (uint64_t)data[i] << (8 * i);
    if (NULL == output || outputCount < (int64_t)count)
        return (int64_t)count;
    length = (uLongf)(count * elementSize);
    if (Z_OK != uncompress((Bytef *)output, &length, data + 8, (uLong)(size - 8)) || length != count * elementSize)
        return -1;
    return (int64_t)count;
}
