/*
 * Shows one UI panel at a time, starting on panel 0 and switching to panel 2 once the game manager
 * reports game over. Panel 2 also places two effect objects in front of the camera and shows the
 * second one after a delay; the buttons here request a reward video or load the main scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine.SceneManagement;
using UnityEngine;

public class CanvasScript : MonoBehaviour
{
    public bool startGame;
    public GameObject[] panels;

    private GLQGameManager gmScript;
    public GameObject Center;
    public GameObject CenterTwo;

    public static CanvasScript instance;

    Vector3 offset;

    public GameObject videoReward;
    public GameObject videoReward2;
    public Service service;

    private void Awake()
    {
        instance = this;

        // Needs GLQCameraController.instance to be assigned before this Awake runs; the
        // camera-to-Center offset recorded here is reused when panel 2 opens.
        offset = GLQCameraController.instance.transform.position - Center.transform.position;
    }

    private void Start()
    {
        if(GlobalValue.VideoAppear == 1)
        {
            videoReward.SetActive(true);
            videoReward2.SetActive(true);
        }
        else
        {
            videoReward.SetActive(false);
            videoReward2.SetActive(false);
        }

        gmScript = FindObjectOfType<GLQGameManager>();
        ActivatingPanels(0);
    }

    public void ActivatingPanels(int paneltobeactivated)
    {
        for (int i = 0; i < panels.Length; i++)
        {
            if (paneltobeactivated == i)
            {
                panels[i].SetActive(true);
                if (paneltobeactivated == 2)
                {
                    // Subtracting the stored offset puts both objects where Center sat relative to
                    // the camera at Awake, wherever the camera has moved since.
                    Center.transform.position = GLQCameraController.instance.transform.position - offset;
                    CenterTwo.transform.position = GLQCameraController.instance.transform.position - offset;
                    Center.SetActive(true);
                    StartCoroutine(playCompleteEffect());
                }
            }
            else
                panels[i].SetActive(false);
        }
    }

    IEnumerator playCompleteEffect()
    {
        // This is scaled time, so with timeScale at 0.5 the wait lasts 4.6 real seconds.
        yield return new WaitForSeconds(2.3f);
        CenterTwo.SetActive(true);
    }

    private void Update()
    {
        if (gmScript.gameOver == true)
        {
            // This repeats every frame while gameOver stays true, redoing the placement and
            // starting another delayed effect each time.
            ActivatingPanels(2);
        }

    }

    public void OnVideoRewardBtnClick()
    {
        service.CallVideo(1);
    }

    public void OnBackBtnClick()
    {
        SceneManager.LoadScene("GameMain");
    }
}
