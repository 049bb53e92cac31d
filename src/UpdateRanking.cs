/*
 * A static instance set in Awake; UpdateRankingName writes the collected names into rows in list
 * order.
 */
using System.Collections.Generic;
using UnityEngine;

public class UpdateRanking : MonoBehaviour
{
    public static UpdateRanking instance;
    public List<UI_PlayerInfo> playerInfos;
    private int count;
    public List<string> PlayersNameList = new List<string>();
    private void Awake()
    {
        instance = this;
    }
    public void UpdateRankingName()
    {
        count = 0;
        foreach (var name in PlayersNameList)
        {
            // playerInfos must have at least as many rows as names.
            playerInfos[count].UpdateInfo(name);
            count++;
        }
        // Clearing the list lets the next batch start empty.
        PlayersNameList.Clear();
    }
}
