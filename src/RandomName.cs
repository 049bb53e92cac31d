/*
 * Loads names from the "name" text resource, one per CRLF-separated line with blank lines dropped,
 * and returns a random one on request.
 */
using System;
using UnityEngine;
using UnityEngine.UI;

public static class RandomName
{
    private static string[] names;
    private static int nameIndex = 0;

    private static System.Random nameRandom;   
    public static void LoadPlayerNameText()
    {
        TextAsset nameFile = (TextAsset)Resources.Load("name", typeof(TextAsset));
        if (nameFile.text != null && nameFile.text.Length > 0)
        {
            names = nameFile.text.Split(new string[] { "\r\n" }, StringSplitOptions.RemoveEmptyEntries);
        }
        if (names != null && names.Length > 0)
        {
            // The generator is created only when names were loaded; getRandomName checks it before
            // picking.
            nameRandom = new System.Random();
        }             
    }

    public static string getRandomName()
    {
        if(nameRandom != null)
        {
            // Next excludes its upper bound, so with three names the index is 0, 1 or 2.
            nameIndex = nameRandom.Next(0, names.Length);
        }

        string strTemp = string.Empty;
        if(nameIndex >= 0)
        {
            strTemp = names[nameIndex];
        }
        
        return strTemp;
    }

}
