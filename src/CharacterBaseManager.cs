/*
 * Keeps the character catalogue, a CharacterDataBase, in PlayerPrefs as one XML string under a key
 * that Init supplies. It also holds scene-assigned skeleton groups for each character type. Init
 * stores the key and, when the catalogue has at least one group, loads the saved string. On first
 * run it writes the inspector defaults and reads them straight back. SaveData and LoadData return
 * without touching PlayerPrefs until Init has stored a non-empty key.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;


[System.Serializable]
public class CharacterInFoBase
{
    public string characterName;

    public TypeOfPrice moneyType;
    public float numberOfPrice;

    public bool isUnlocked;
}

[System.Serializable]
public class CharacterSkeletonGroup
{
    public string groupName;
    public int idCharacterType;
    public CharacterSkeletonCore[] characters;
}

/// <summary>
/// Each entry pairs a preview sprite with two prefabs, one for the live player and one for the
/// ragdoll.
/// </summary>
[System.Serializable]
public class CharacterSkeletonCore
{
    public string characterName;
    public Sprite iconPreview;
    public GameObject skeletonPlayer;
    public GameObject skeletonRagdoll;
}


public class CharacterBaseManager : MonoBehaviour
{
    public CharacterDataBase characterPref;
    private string pref_key;
    public CharacterSkeletonGroup[] characterCore;

    private static CharacterBaseManager mInstance;
    public static CharacterBaseManager Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = FindObjectOfType<CharacterBaseManager>();
            }
            return mInstance;
        }
    }

    public void Init(string pref_key)
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }
        this.pref_key = pref_key;

        // An empty group array skips both load and save, so the inspector value stays in use and
        // nothing is written under the key.
        if (characterPref.charactersGroup.Length > 0)
        {
            if (PlayerPrefs.HasKey(this.pref_key))
            {
                LoadData();
            }
            else
            {
                // Saving first writes the inspector defaults, so the LoadData after it has a
                // string to parse and the key exists on the next Init.
                SaveData();
                LoadData();
            }
        }

    }

    public void SaveData()
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(CharacterDataBase));
        StringWriter stringWriter = new StringWriter();
        xmlSerializer.Serialize(stringWriter, characterPref);
        PlayerPrefs.SetString(pref_key, stringWriter.ToString());
    }

    public void LoadData()
    {
        if (pref_key == null || pref_key == System.String.Empty)
        {
            return;
        }

        XmlSerializer xmlSerializer = new XmlSerializer(typeof(CharacterDataBase));
        string data = PlayerPrefs.GetString(pref_key);
        if (data != null)
        {
            StringReader stringReader = new StringReader(data);
            // The field is reassigned to the newly deserialized object, so anything holding the
            // previous characterPref object keeps that old instance.
            characterPref = xmlSerializer.Deserialize(stringReader) as CharacterDataBase;
        }
        else
        {
            characterPref = new CharacterDataBase();
        }
    }
}
