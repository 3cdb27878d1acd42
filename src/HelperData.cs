using System.IO;
using System.Reflection;
using System.Xml.Serialization;
using UnityEngine;

/// <summary>
/// The player's saved settings and progress, kept in one XML file under the persistent data path.
/// </summary>
public class HelperData
{
    public static HelperData data = new HelperData();

    public bool boolFirstTime;
    public bool boolBought;
    public bool boolFromGame;
    public bool boolTimer;
    public bool boolSounds;
    public bool boolMainScore;
    public int intLevels;
    public int intCategory;
    public int intSubCategory;
    public int intToScreenLevelNo;
    public int intTempPreviousScore;
    public int intTempNowScore;
    public float floatLocalPrice;
    public string strLocalPriceString;
    public string strNowGameTypeSaved;

    static string FilePath()
    {
        return Application.persistentDataPath + "/playerInfo.xml";
    }

    public void Save()
    {
        using (FileStream file = File.Create(FilePath()))
        {
            new XmlSerializer(typeof(HelperData)).Serialize(file, this);
        }
    }

    // With no saved file the values stay as they are.
    public void Load()
    {
        if (!File.Exists(FilePath()))
        {
            return;
        }
        HelperData saved;
        using (FileStream file = File.OpenRead(FilePath()))
        {
            saved = (HelperData)new XmlSerializer(typeof(HelperData)).Deserialize(file);
        }
        foreach (FieldInfo field in typeof(HelperData).GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            field.SetValue(this, field.GetValue(saved));
        }
    }
}
