/*
 * Stand-in for the Windows DLLs the programs call through P/Invoke: dwmapi.dll, user32.dll and
 * shell32.dll. Each program's App.config maps every spelling of those names to this library
 * (libguardxwin.so beside the exes). The functions keep the signatures of the DllImports and
 * answer as a host without those features would: desktop composition is off, no window is
 * found, window calls succeed, and ShellExecuteA writes the URL it was given to stderr.
 */
#include <stdint.h>
#include <stdio.h>

typedef void *HWND;
typedef int32_t BOOL;
typedef int32_t HRESULT;

#define S_OK 0
#define DWM_E_COMPOSITIONDISABLED ((HRESULT)0x80263001u)

/* dwmapi: composition is off, so frame and attribute calls are refused as on such a host. */

HRESULT DwmIsCompositionEnabled(BOOL *pfEnabled)
{
    if (pfEnabled != NULL)
        *pfEnabled = 0;
    return S_OK;
}

HRESULT DwmSetWindowAttribute(HWND hwnd, int32_t attr, int32_t *attrValue, int32_t attrSize)
{
    (void)hwnd; (void)attr; (void)attrValue; (void)attrSize;
    return DWM_E_COMPOSITIONDISABLED;
}

HRESULT DwmExtendFrameIntoClientArea(HWND hwnd, const void *pMarInset)
{
    (void)hwnd; (void)pMarInset;
    return DWM_E_COMPOSITIONDISABLED;
}

/* user32: no other window exists here; calls on windows succeed and do nothing. */

BOOL PostMessage(HWND hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 1;
}

int32_t SendMessage(HWND hwnd, int32_t msg, intptr_t wparam, intptr_t lparam)
{
    (void)hwnd; (void)msg; (void)wparam; (void)lparam;
    return 0;
}

BOOL SetForegroundWindow(HWND hwnd)
{
    (void)hwnd;
    return 1;
}

HWND GetForegroundWindow(void)
{
    return NULL;
}

int32_t FindWindow(const char *lpClassName, const char *lpWindowName)
{
    (void)lpClassName; (void)lpWindowName;
    return 0;
}

/* Returns whether the window was visible before: nothing is shown here. */
int32_t ShowWindow(HWND hWnd, int32_t wFlags)
{
    (void)hWnd; (void)wFlags;
    return 0;
}

/* Registered messages lie in 0xC000..0xFFFF; the same name gives the same id. */
int32_t RegisterWindowMessage(const char *message)
{
    uint32_t hash = 5381;
    if (message == NULL || *message == '\0')
        return 0;
    for (const unsigned char *p = (const unsigned char *)message; *p != '\0'; p++)
        hash = hash * 33u + *p;
    return (int32_t)(0xC000u + hash % 0x4000u);
}

/* shell32: no desktop to open the URL with, so it is written to stderr. Values > 32 mean success. */

HWND ShellExecuteA(HWND hWnd, const char *lpOperation, const char *lpFile,
                   const char *lpParameters, const char *lpDirectory, int32_t nShowCmd)
{
    (void)hWnd; (void)lpOperation; (void)lpParameters; (void)lpDirectory; (void)nShowCmd;
    if (lpFile == NULL)
        return (HWND)(intptr_t)2; /* SE_ERR_FNF */
    fprintf(stderr, "ShellExecuteA: %s\n", lpFile);
    fflush(stderr);
    return (HWND)(intptr_t)42;
}
