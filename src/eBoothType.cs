/// <summary>
/// Shop categories; each value is also the item type (s_t_item.type) the category lists.
/// </summary>
public static class eBoothType
{
    public const int hair = 1;
    public const int decoration = 2;
    public const int headwear = 3;
    public const int shoes = 4;
    public const int glasses = 5;
    public const int recharge = 8;
    public const int decorations = 9;
    public const int wallpaper = 10;
    public const int Bottom = 11;
    public const int Sundries = 12;
    public const int Cosmetics = 13;
    public const int magicWant = 30;
    public const int Clothmaterial = 24;
    public const int lips = 16;
    public const int eyeopen = 17;
    public const int cheek = 18;
    public const int eyeshadow = 20;
    public const int national = 23;
}
