/*
 * Plays a boss intro whenever the object is enabled, then shows a health bar that tracks the
 * enemy's remaining life and tells the game engine the enemy is ready.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class BossSign : MonoBehaviour {
    public GameObject healthBar;
    public Animation startAnimation;
    public Slider slider;
    public Text bossName;

    float startValue;

    IEnumerator StartRoutine()
    {
        healthBar.SetActive(false);
        startAnimation.Play();
        yield return new WaitForEndOfFrame();
        bossName.text = Character.enemy.graphicsProperty.enemyName;
        yield return new WaitForSeconds(startAnimation.clip.length);
        // The life recorded here is the full-bar value, so 80 left out of 200 later shows as 0.4.
        startValue = Character.enemy.life;
        healthBar.SetActive(true);
        GameEngine.instance.EnemyReady();
    }

	void OnEnable () {
        StartCoroutine(StartRoutine());
	}
	
	void Update () {
        slider.value = Character.enemy.life / startValue;

    }
}
