/*
 * Holds one language's key-to-text table, read from XML. The root element is named language and
 * carries name and title attributes, and each child element holds one entry, with a key attribute
 * and the text as its content. Lookups never return null: a missing or empty key yields a readable
 * message string instead.
 */
using UnityEngine;
using System.Xml;
using System.Collections.Generic;

public class LanguagePack
{
    private string _languageName;

    /// <summary>
    /// Element and attribute names read by LoadFromXmlDocument.
    /// </summary>
    private static readonly string Language = "language";
    private static readonly string Name = "name";
    private static readonly string Title = "title";
    private static readonly string Key = "key";

    private string _languageTitle;

    public string LanguageTitle
    {
        get { return _languageTitle; }
        private set { _languageTitle = value; }
    }
    public string LanguageName
    {
        get { return _languageName; }
        private set { _languageName = value; }
    }

    /// <summary>
    /// Keyed by the key attribute; 50 is only the starting capacity.
    /// </summary>
    private Dictionary<string, string> languageDictionary = new Dictionary<string, string>(50);

    public string GetItem(string key)
    {
        if (string.IsNullOrEmpty(key))
            return "Input key is null or empty";

        string value;

        if (languageDictionary.TryGetValue(key,out value))
            return value;

        return "Key: " + key + " is not in current language pack.";
    }

    public LanguagePack(XmlDocument xmlDocument)
    {
        LoadFromXmlDocument(xmlDocument);
    }

    /// <summary>
    /// Throws if there is no language root or if the name or title attribute is missing. Calling it
    /// again overwrites name and title but keeps existing entries, since AddItem never replaces
    /// one.
    /// </summary>
    public void LoadFromXmlDocument(XmlDocument xmlDocument)
    {
        XmlNode xmlLangNode = xmlDocument.SelectSingleNode(Language);

        LanguageName = xmlLangNode.Attributes[Name].Value;
        LanguageTitle = xmlLangNode.Attributes[Title].Value;

        XmlNodeList xmlLangItems = xmlLangNode.ChildNodes;

        foreach (XmlNode item in xmlLangItems)
        {
            // Comments, whitespace and text nodes are skipped.
            if (item.NodeType != XmlNodeType.Element)
                continue;

            XmlAttribute keyAttribute = item.Attributes[Key];
            string key = keyAttribute != null ? keyAttribute.Value : null;

            if (!AddItem(key, item.InnerText))
                Debug.LogWarning("Item with key: " + key + " and value:" + item.InnerText + " could not be added. Check for duplicates or chek if key and value are not null.");
        }        
    }

    /// <summary>
    /// The first value for a key wins. A later duplicate, an empty key or null text returns false,
    /// and the caller logs it.
    /// </summary>
    private bool AddItem(string key, string text)
    {
        if (string.IsNullOrEmpty(key))
            return false;

        if (text == null)
            return false;

        string value;

        if (!languageDictionary.TryGetValue(key, out value))
        {
            languageDictionary.Add(key, text);
            return true;
        }

        return false;

    }

    private bool RemoveItem(string key)
    {
        if (string.IsNullOrEmpty(key))
            return false;

        return languageDictionary.Remove(key);
    }
}
