/* Stand-in for dxgi.dll and d3d11.dll. Its adapter is DXGI_ADAPTER: "VendorId Flags
   Description|DecoderProfiles" in hex, each profile its GUID's first group. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static int QueryInterface(void *self, void *iid, void **out) { *out = self; return 0; }
static int Release(void) { return 1; }

/* DXGI_ADAPTER_DESC1 in 16-bit units */
static int GetDesc1(void *self, unsigned short *desc)
{
    char text[128] = "";
    memset(desc, 0, 312);
    sscanf(getenv("DXGI_ADAPTER"), "%x %x %127[^|]", (unsigned *)(desc + 128), (unsigned *)(desc + 152), text);
    for (int i = 0; text[i]; i++) desc[i] = text[i];
    return 0;
}

static int EnumAdapters1(void *self, unsigned index, void **out)
{
    *out = index || !getenv("DXGI_ADAPTER") ? NULL : self;
    return *out ? 0 : 0x887A0002; /* DXGI_ERROR_NOT_FOUND */
}

static int CheckVideoDecoderFormat(void *self, unsigned *profile, int format, int *supported)
{
    char *p = strchr(getenv("DXGI_ADAPTER"), '|');
    for (*supported = 0; p && *p;) *supported |= strtoul(p + 1, &p, 16) == *profile;
    return 0;
}

static void *vtable[14] = {QueryInterface, 0, Release, [10] = GetDesc1, [12] = EnumAdapters1, CheckVideoDecoderFormat};
static void **object = vtable;

int CreateDXGIFactory1(void *iid, void **factory) { *factory = &object; return 0; }

int D3D11CreateDevice(void *adapter, int type, void *module, int flags, void *levels, int count, int sdk, void **device)
{
    *device = adapter;
    return 0;
}
