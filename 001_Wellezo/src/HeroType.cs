/// <summary>
/// Hero categories valued 0 to 11; All (10) and Unique (11) come last.
/// </summary>
public enum HeroType
{
    Hero,
    Unused,
    Knight,
    DialogHero,
    Dog,
    Cat,
    LimitedTime,
    Collectible,
    Monkey,
    Penguin,
    All,
    Unique
}
