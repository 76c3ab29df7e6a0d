/*
 * Lists three ways an application can run: service, console or window.
 */
using System.Data.Common;

namespace ZalneZa.Common.Service
{
    public enum ApplicationMode
    {
        Service,
        Console,
        Window
    }
}
