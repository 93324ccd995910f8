/* Stand-in for the game's native iOS SDK (sign-in, billing, analytics, tracking permission, review prompt):
   exports the entry points that the game reaches through [DllImport("__Internal")] and hands each call,
   its name and arguments, to the one managed handler that NativeSdk.SdkStub registers at start. */
#include <stdio.h>

typedef int (*sdk_handler)(const char *name, int argc, const char **argv);
static sdk_handler handler;

void SdkStubRegister(sdk_handler h) { handler = h; }

static int call(const char *name, int argc, const char **argv)
{
    return handler ? handler(name, argc, argv) : 0;
}

#define ENTRY0(fn) void fn(void) { call(#fn, 0, NULL); }
#define ENTRY1(fn) void fn(const char *a) { const char *argv[] = { a }; call(#fn, 1, argv); }

ENTRY1(UnityResetServerUrl)
ENTRY1(UnityLoginByTokenFun)
ENTRY0(UnityLoginByGuest)
ENTRY0(UnityLoginByGoogle)
ENTRY0(UnityLoginByFacebook)
ENTRY0(UnityLoginByApple)
ENTRY0(UnityLogoutGoogle)
ENTRY0(UnityLogoutFacebook)
ENTRY0(UnityLogoutGuest)
ENTRY0(UnityLogoutApple)
ENTRY0(LinkGoogle)
ENTRY0(LinkFacebook)
ENTRY0(LinkApple)
ENTRY0(IsLinkedGoogle)
ENTRY0(IsLinkedFacebook)
ENTRY0(IsLinkedApple)
ENTRY0(GetSKUList)
ENTRY1(SetGaUserInfo)
ENTRY0(RequestATT)
ENTRY1(RequestReview)

void UnityKnow(const char *userId, const char *productId, const char *productPrice, const char *productName,
               const char *productCount, const char *orderId, const char *appInfo)
{
    const char *argv[] = { userId, productId, productPrice, productName, productCount, orderId, appInfo };
    call("UnityKnow", 7, argv);
}

void GAReportParams(int type, const char *eventstr, const char *paramstr)
{
    char typestr[16];
    snprintf(typestr, sizeof typestr, "%d", type);
    const char *argv[] = { typestr, eventstr, paramstr };
    call("GAReportParams", 3, argv);
}

int GetATT(void) { return call("GetATT", 0, NULL); }
