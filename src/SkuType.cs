/// <summary>
/// How the store sells a product: a managed product is bought once and kept, an unmanaged one can
/// be bought again. IAPScript hands the store the member's name.
/// </summary>
public enum SkuType
{
    Managed,
    Unmanaged,
}
