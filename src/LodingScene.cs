using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

public class LodingScene : MonoBehaviour
{
    private Service service;
    // Start is called before the first frame update
    void Start()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
        Debug.Log("进入loading");
        StartCoroutine(Load());
    }

    // Update is called once per frame
    void Update()
    {
        
    }
    /// <summary>
    /// Waits a fixed 3 seconds, then reads GlobalValue.UITypeAppear; 1 opens GameMain, 2 opens
    /// GameMain1, any other value loads nothing and the loading scene stays.
    /// </summary>
    private IEnumerator Load()
    {
        service.CallUIType();
        // Realtime wait ignores Time.timeScale, so a paused or scaled game still waits 3 real
        // seconds.
        yield return new WaitForSecondsRealtime(3f);
        Debug.Log("检测："+GlobalValue.UITypeAppear);
        if (GlobalValue.UITypeAppear == 1)
        {
            SceneManager.LoadScene("GameMain");
        }else if (GlobalValue.UITypeAppear == 2)
        {
            SceneManager.LoadScene("GameMain1");
        }
    }
}
