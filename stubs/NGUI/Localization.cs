// Stands in for NGUI's Localization: texts by key from the CSV table Resources/Localization.txt
// (first row KEY,English,한국어; then key,english text,korean text), in the chosen language.
using System.Collections.Generic;
using System.IO;
using System.Text;
using UnityEngine;

public static class Localization
{
    private const string LanguagePref = "Language";
    private const string DefaultLanguage = "English";

    private static string[] mLanguages;
    private static Dictionary<string, string[]> mTexts;

    // The column in use, kept in PlayerPrefs so it holds across runs; English by default.
    public static string language
    {
        get
        {
            return PlayerPrefs.GetString(LanguagePref, DefaultLanguage);
        }
        set
        {
            PlayerPrefs.SetString(LanguagePref, value);
            UILocalize.LocalizeAll();
        }
    }

    // The text of the key in the current language (English where that is empty); the key itself
    // when the table does not have it.
    public static string Get(string key)
    {
        if (key == null)
        {
            return null;
        }
        EnsureLoaded();
        string[] row;
        if (!mTexts.TryGetValue(key, out row))
        {
            return key;
        }
        int column = System.Array.IndexOf(mLanguages, language);
        if (column < 0)
        {
            column = 0;
        }
        if (column < row.Length && row[column].Length > 0)
        {
            return row[column];
        }
        if (row.Length > 0 && row[0].Length > 0)
        {
            return row[0];
        }
        return key;
    }

    // Replaces the table with the given CSV text.
    static void Load(string csv)
    {
        List<List<string>> rows = ParseCsv(csv ?? "");
        mLanguages = new string[0];
        mTexts = new Dictionary<string, string[]>();
        if (rows.Count == 0)
        {
            return;
        }
        List<string> header = rows[0];
        mLanguages = header.GetRange(1, header.Count - 1).ToArray();
        for (int r = 1; r < rows.Count; r++)
        {
            List<string> fields = rows[r];
            string key = fields[0].Trim();
            if (key.Length == 0)
            {
                continue;
            }
            string[] texts = new string[mLanguages.Length];
            for (int c = 0; c < texts.Length; c++)
            {
                texts[c] = c + 1 < fields.Count ? fields[c + 1] : "";
            }
            mTexts[key] = texts;
        }
    }

    private static void EnsureLoaded()
    {
        if (mTexts != null)
        {
            return;
        }
        string path = Path.Combine(System.AppContext.BaseDirectory, "Resources", "Localization.txt");
        if (File.Exists(path))
        {
            Load(File.ReadAllText(path, Encoding.UTF8));
        }
        else
        {
            Debug.Log("Localization: no table at " + path);
            Load("");
        }
    }

    // Comma-separated fields; a field in double quotes may hold commas, line breaks and "" for a
    // quote. Blank lines are skipped.
    private static List<List<string>> ParseCsv(string text)
    {
        List<List<string>> rows = new List<List<string>>();
        List<string> row = new List<string>();
        StringBuilder field = new StringBuilder();
        bool quoted = false;
        for (int i = 0; i < text.Length; i++)
        {
            char ch = text[i];
            if (quoted)
            {
                if (ch == '"')
                {
                    if (i + 1 < text.Length && text[i + 1] == '"')
                    {
                        field.Append('"');
                        i++;
                    }
                    else
                    {
                        quoted = false;
                    }
                }
                else
                {
                    field.Append(ch);
                }
            }
            else if (ch == '"')
            {
                quoted = true;
            }
            else if (ch == ',')
            {
                row.Add(field.ToString());
                field.Clear();
            }
            else if (ch == '\n')
            {
                EndRow(rows, row, field);
                row = new List<string>();
            }
            else
            {
                field.Append(ch);
            }
        }
        EndRow(rows, row, field);
        return rows;
    }

    private static void EndRow(List<List<string>> rows, List<string> row, StringBuilder field)
    {
        row.Add(field.ToString());
        field.Clear();
        if (row.Count > 1 || row[0].Length > 0)
        {
            rows.Add(row);
        }
    }
}
