/*
 * Start reads a per-group count from PlayerPrefs, then Init spawns that many prefab instances at
 * each group's position.
 */
using UnityEngine;

public class AiManager : MonoBehaviour
{
    public GameObject[] playAiGroup;
    public GameObject aiprefab;
    private int num;
    private void Start()
    {
        num = PlayerPrefs.GetInt("NumberTime");
        Init();
    }
    public void Init()
    {
        foreach (var AIgroup in playAiGroup)
        {
            // Three groups and a count of 2 give six instances.
            for (int i=0;i< num;i++)
            {
                GameObject ai = Instantiate(aiprefab);
                
                ai.transform.position = AIgroup.transform.position;
            }
        }
    }
}
