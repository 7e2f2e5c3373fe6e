/*
 * Stand-in for the native application's structs and the Windows window handle that the callback
 * holders in AutoUpdate point to. The holders only keep these pointers, so the types are opaque and
 * empty here.
 */
namespace GSI
{
    internal struct VersionInfo
    {
    }

    internal struct LicenseUpdate
    {
    }

    internal struct OnlineNews
    {
    }
}

internal struct HWND__
{
}
