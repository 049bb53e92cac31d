/*
 * Death screen helper that shows who killed the player and restarts by reloading the active scene.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


public class KilledBy : MonoBehaviour
{
    public Text Killedname;
    Service service;

    void Start()
    {
        service = GameObject.Find("Main Camera").GetComponent<Service>();
    }

    public void KilledByMethod()
    {
        Killedname.text = PlayerController.killedBy.ToString();
    }

    public void Restart()
    {
        // Static fields survive scene loads, so the follower count has to be cleared here.
        Follower.TotalFollowersCount = 0;
        SceneManager.LoadScene(SceneManager.GetActiveScene().name);
    }
    
}
