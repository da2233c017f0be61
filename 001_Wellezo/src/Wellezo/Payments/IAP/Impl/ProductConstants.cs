/*
 * Key strings for product fields, internal to this assembly. Each const is compiled into every use
 * site, and a key must match the incoming data exactly, including case and underscores.
 */
namespace Wellezo.Payments.IAP.Impl
{
    internal static class ProductConstants
    {
        public const string ID_KEY = "id";
        /// <summary>
        /// ID_KEY, PRODUCT_CODE_KEY and PRODUCT_ID_KEY are three distinct keys, so a lookup by one
        /// never finds a value stored under another.
        /// </summary>
        public const string PRODUCT_CODE_KEY = "product_code";
        public const string PRODUCT_ID_KEY = "product_id";
        public const string GAME_SKU_ID_KEY = "game_sku_id";
        public const string NAME_KEY = "name";
        public const string DESCRIPTION_KEY = "description";
        public const string DISPLAY_PRICE_KEY = "display_price";
        public const string PRICE_AMOUNT_KEY = "price_amount";
        public const string CURRENCY_KEY = "currency";
        public const string CATEGORY_KEY = "category";
        public const string PRIORITY_KEY = "priority";
        public const string ADJUSTMENTS_KEY = "adjustments";
        public const string METADATA_KEY = "metadata";
        public const string TAGS_KEY = "tags";
        public const string CATALOG_INFO_KEY = "catalog_info";
        public const string STORE_INFO_KEY = "store_info";
        public const string USD_AMOUNT_KEY = "usd_amount";
        public const string IMAGE_URL_KEY = "image_url";
    }
}
