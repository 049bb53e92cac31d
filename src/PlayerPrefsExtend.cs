/*
 * Reads and writes int arrays through PlayerPrefs strings; GetIntArray undoes SetIntArray.
 */
using UnityEngine;

/// <summary>
/// Keeps an int array in PlayerPrefs as one comma-separated string.
/// </summary>
public class PlayerPrefsExtend
{
    public static int[] GetIntArray(string key, int defaultValue, int defaultSize)
    {
        // With nothing saved, it returns defaultSize copies of defaultValue. Otherwise each
        // comma-separated piece is parsed, so "3,0,7" gives {3,0,7}, and a piece that is not a
        // number throws FormatException.
        string saved = PlayerPrefs.GetString(key, "");
        if (saved == "")
        {
            int[] values = new int[defaultSize];
            for (int i = 0; i < defaultSize; i++)
            {
                values[i] = defaultValue;
            }
            return values;
        }
        return System.Array.ConvertAll(saved.Split(','), int.Parse);
    }

    public static void SetIntArray(string key, int[] values)
    {
        PlayerPrefs.SetString(key, string.Join(",", values));
    }
}
