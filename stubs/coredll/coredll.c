/*
 * Stand-in for the Windows CE device's coredll.dll: SystemParametersInfo names the device's maker
 * from the environment variable FABRICANTE, and keybd_event sends keys to the focused window of
 * the X display through XTest. Build: make -C stubs/coredll (gives libcoredll.so).
 */
#include <stdlib.h>
#include <string.h>
#include <X11/Xlib.h>
#include <X11/keysym.h>
#include <X11/extensions/XTest.h>

#define SPI_GETPLATFORMMANUFACTURER 0x0106
#define KEYEVENTF_KEYUP 2

static Display *pantalla;

int SystemParametersInfo(int uiAction, int uiParam, char *pvParam, int fWinIni)
{
    const char *fabricante = getenv("FABRICANTE");
    if (uiAction != SPI_GETPLATFORMMANUFACTURER || fabricante == NULL || pvParam == NULL || uiParam <= 0)
        return 0;
    strncpy(pvParam, fabricante, uiParam - 1);
    pvParam[uiParam - 1] = '\0';
    return 1;
}

static KeySym tecla(unsigned char vk)
{
    if (vk >= '0' && vk <= '9')
        return XK_0 + (vk - '0');
    if (vk >= 'A' && vk <= 'Z')
        return XK_a + (vk - 'A');
    switch (vk) {
    case 13: return XK_Return;
    case 32: return XK_space;
    case 186: return XK_semicolon;
    case 187: return XK_equal;
    case 188: return XK_comma;
    case 189: return XK_minus;
    case 190: return XK_period;
    case 191: return XK_slash;
    case 220: return XK_backslash;
    }
    return NoSymbol;
}

void keybd_event(unsigned char bVk, unsigned char bScan, int dwFlags, int dwExtraInfo)
{
    KeySym simbolo = tecla(bVk);
    KeyCode codigo;
    if (simbolo == NoSymbol)
        return;
    if (pantalla == NULL) {
        pantalla = XOpenDisplay(NULL);
        if (pantalla == NULL)
            return;
        XAutoRepeatOff(pantalla);
    }
    codigo = XKeysymToKeycode(pantalla, simbolo);
    if (codigo == 0)
        return;
    XTestFakeKeyEvent(pantalla, codigo, !(dwFlags & KEYEVENTF_KEYUP), CurrentTime);
    XFlush(pantalla);
}
