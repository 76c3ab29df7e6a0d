/*
 * An internal enum that names three modes: single-tenant service, multi-tenant service and client.
 */
namespace ZalneZa.Repository.Metadata
{
    enum LibraryMode
    {
        ServiceSingleTenant,
        ServiceMultiTenant,
        Client
    }
}
