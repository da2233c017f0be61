/*
 * Catalog serializer failures, both negative; no member is zero.
 */
namespace Wellezo.Payments.IAP.Impl
{
    public enum CatalogSerializerError
    {
        Unknown = -1,
        NoCacheFound = -2,
    }
}
