/*
 * Implemented by each sale strategy to return the expansion keys it puts on sale.
 */
using SimpleJSON;
using Wellezo.Core.Util;

public interface OnSale {
    System.Collections.Generic.HashSet<string>  GetOnSale();
}
