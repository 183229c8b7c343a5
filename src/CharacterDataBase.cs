/// <summary>
/// Saved to PlayerPrefs as XML by CharacterBaseManager: one group per hero type.
/// </summary>
[System.Serializable]
public class CharacterDataBase
{
    public CharacterGroupInFo[] charactersGroup;
}

[System.Serializable]
public class CharacterGroupInFo
{
    public int idCharacterType;
    public int idCharacterEquipted;
    public CharacterInFoBase[] characters;
}
