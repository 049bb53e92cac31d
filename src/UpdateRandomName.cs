/*
 * Loads a name list from a Resources text asset and gives each AI object a different random name.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpdateRandomName : MonoBehaviour
{
    public GameObject[] AIPlayersName;
    private List<string> roleNameList = new List<string>();
    private void Start()
    {
        TextAsset text = Resources.Load<TextAsset>("OurListOfNames");
        // Splitting on both line ends, without empty entries, takes Windows line ends and a last
        // newline.
        string[] arrayText = text.text.Split(new[] { '\r', '\n' }, System.StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < arrayText.Length; i++)
        {
            roleNameList.Add(arrayText[i]);
        }
        for (int i = 0; i < AIPlayersName.Length; i++)
        {
            // Random.Range with int bounds excludes the maximum, so the index is always valid.
            var index = Random.Range(0, roleNameList.Count);
            AIPlayersName[i].name = roleNameList[index];
            // Removing the picked name prevents duplicates; with 5 names and 3 AIs, picks come
            // from 5, then 4, then 3, and the list needs at least as many names as AIs.
            roleNameList.RemoveAt(index);
        }
    }
}
