/// <summary>
/// How a character is paid for; Gold is the default, and Scenes sets IAP only on each group's third
/// hero.
/// </summary>
public enum TypeOfPrice
{
    Gold,
    IAP
}
