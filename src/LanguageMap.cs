using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The texts of Resources/Language, a line a text: its number, its Chinese and its English text,
/// tab-separated. The column kept follows the system language.
/// </summary>
public class LanguageMap
{
    private Dictionary<int, string> texts = new Dictionary<int, string>();

    public void Init()
    {
        int column = Application.systemLanguage.ToString().StartsWith("Chinese") ? 1 : 2;
        foreach (string line in Resources.Load<TextAsset>("Language").text.Split('\n'))
        {
            string[] cells = line.TrimEnd('\r').Split('\t');
            if (cells.Length > 2)
            {
                texts[int.Parse(cells[0])] = cells[column];
            }
        }
    }

    public string GetText(int id)
    {
        return texts[id];
    }
}
