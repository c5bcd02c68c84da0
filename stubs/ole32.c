/*
 * Stand-in for the COM runtime's ole32 (there is no COM on Linux). Mono's COM interop calls
 * CoCreateInstance from here for new SRV() / new SRVClass(); it hands the request to the factory
 * that the server stand-in (SRVServer) registered. WrapConnectionPoint gives the stand-in's
 * connection point a native COM identity: Mono unwraps its own managed objects, and the event
 * provider's Marshal.ReleaseComObject needs a real COM object.
 */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

typedef int32_t HRESULT;
typedef struct { uint32_t data1; uint16_t data2, data3; uint8_t data4[8]; } GUID;
typedef struct { void **vtbl; } Unknown;
typedef HRESULT (*Factory)(const GUID *clsid, void **unknown);

#define REGDB_E_CLASSNOTREG ((HRESULT)0x80040154)
#define E_NOINTERFACE ((HRESULT)0x80004002)
#define SLOT(p, i, type) ((type)(((Unknown *)(p))->vtbl[i]))

typedef HRESULT (*QueryInterfaceSlot)(void *, const GUID *, void **);
typedef uint32_t (*RefSlot)(void *);

static const GUID IID_IUnknown = { 0x00000000, 0x0000, 0x0000, { 0xC0, 0, 0, 0, 0, 0, 0, 0x46 } };
static const GUID IID_IConnectionPoint = { 0xB196B286, 0xBAB4, 0x101A, { 0xB6, 0x9C, 0x00, 0xAA, 0x00, 0x34, 0x1D, 0x07 } };
static Factory factory;

void RegisterClassFactory(Factory value)
{
    factory = value;
}

HRESULT CoCreateInstance(const GUID *clsid, void *outer, uint32_t context, const GUID *iid, void **result)
{
    void *unknown = NULL;
    HRESULT hr;

    *result = NULL;
    if (factory == NULL)
        return REGDB_E_CLASSNOTREG;
    hr = factory(clsid, &unknown);
    if (hr < 0)
        return hr;
    hr = SLOT(unknown, 0, QueryInterfaceSlot)(unknown, iid, result);
    SLOT(unknown, 2, RefSlot)(unknown);
    return hr;
}

/* A connection point of its own identity and reference count, forwarding to the inner one. */
typedef struct { void **vtbl; uint32_t refs; Unknown *inner; } Wrapper;

static uint32_t WrapperAddRef(Wrapper *self)
{
    return __atomic_add_fetch(&self->refs, 1, __ATOMIC_SEQ_CST);
}

static uint32_t WrapperRelease(Wrapper *self)
{
    uint32_t refs = __atomic_sub_fetch(&self->refs, 1, __ATOMIC_SEQ_CST);
    if (refs == 0) {
        SLOT(self->inner, 2, RefSlot)(self->inner);
        free(self);
    }
    return refs;
}

static HRESULT WrapperQueryInterface(Wrapper *self, const GUID *iid, void **result)
{
    if (memcmp(iid, &IID_IUnknown, sizeof(GUID)) && memcmp(iid, &IID_IConnectionPoint, sizeof(GUID))) {
        *result = NULL;
        return E_NOINTERFACE;
    }
    WrapperAddRef(self);
    *result = self;
    return 0;
}

static HRESULT GetConnectionInterface(Wrapper *self, GUID *iid)
{
    return SLOT(self->inner, 3, HRESULT (*)(void *, GUID *))(self->inner, iid);
}

static HRESULT GetConnectionPointContainer(Wrapper *self, void **container)
{
    return SLOT(self->inner, 4, HRESULT (*)(void *, void **))(self->inner, container);
}

static HRESULT Advise(Wrapper *self, void *sink, uint32_t *cookie)
{
    return SLOT(self->inner, 5, HRESULT (*)(void *, void *, uint32_t *))(self->inner, sink, cookie);
}

static HRESULT Unadvise(Wrapper *self, uint32_t cookie)
{
    return SLOT(self->inner, 6, HRESULT (*)(void *, uint32_t))(self->inner, cookie);
}

static HRESULT EnumConnections(Wrapper *self, void **connections)
{
    return SLOT(self->inner, 7, HRESULT (*)(void *, void **))(self->inner, connections);
}

static void *wrapper_vtbl[] = {
    (void *)WrapperQueryInterface, (void *)WrapperAddRef, (void *)WrapperRelease,
    (void *)GetConnectionInterface, (void *)GetConnectionPointContainer,
    (void *)Advise, (void *)Unadvise, (void *)EnumConnections
};

/* Takes a reference to inner; the wrapper comes back with a reference count of 1. */
void *WrapConnectionPoint(Unknown *inner)
{
    Wrapper *self = malloc(sizeof(Wrapper));
    if (self == NULL)
        return NULL;
    self->vtbl = wrapper_vtbl;
    self->refs = 1;
    self->inner = inner;
    SLOT(inner, 1, RefSlot)(inner);
    return self;
}
