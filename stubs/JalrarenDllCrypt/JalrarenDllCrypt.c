/*
 * Stand-in for the JalrarenDllCrypt library (CryptDll.cs): no key is had here, so it decodes
 * nothing. Every call reports failure (0) and hands back no data.
 */
#include <stddef.h>
#include <stdint.h>

int DesFreeData(void **data) { if (data) *data = NULL; return 0; }

int DesSetKey1(const char *key, int size) { return 0; }

int DesSetKey2(const char *key, int size) { return 0; }

void *DesEncryptStringBase64(const char *source) { return NULL; }

void *DesDecryptStringBase64(const char *encrypted) { return NULL; }

int Crypt32FreeData(void **data) { if (data) *data = NULL; return 0; }

int Crypt32SetKey(const char *key, uint32_t size) { return 0; }

int Crypt32DecryptData(void *in, uint32_t inSize, void **out, uint32_t *outSize) {
    if (out) *out = NULL;
    if (outSize) *outSize = 0;
    return 0;
}
