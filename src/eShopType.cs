/// <summary>
/// The shop page that is open, NULL when none.
/// </summary>
public enum eShopType
{
    NULL,
    MAKEUP,
    SHOP,
    Mystrcal,
}
