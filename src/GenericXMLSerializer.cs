/*
 * Stores an object as an XML string in PlayerPrefs under a key and reads it back as T. SaveData
 * serializes by its own type argument T0, separate from the class's T, and returns the same object
 * it was given.
 */
using System.IO;
using System.Xml.Serialization;
using UnityEngine;

public static class GenericXMLSerializer<T> where T : class
{
    public static T0 SaveData<T0>(T0 prefDataParam, string prefKeyParam)
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T0));
        StringWriter stringWriter = new StringWriter();
        xmlSerializer.Serialize(stringWriter, prefDataParam);
        PlayerPrefs.SetString(prefKeyParam, stringWriter.ToString());
        return prefDataParam;
    }

    public static T LoadData(string prefKeyParam)
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
        string data = PlayerPrefs.GetString(prefKeyParam);
        StringReader stringReader = new StringReader(data);
        return (T)xmlSerializer.Deserialize(stringReader);
    }
}
