/*
 * Lets the player cycle a character through ten colors and shows whether the current one is
 * unlocked. Awake gathers the materials of the body, clothing and hair renderers into one list,
 * then applies the color saved under "ColorIndex". Left and Right step that index with wraparound,
 * tint every gathered material, save the index and refresh the lock button from a per-color
 * "Color<n>" flag.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class ChangerColor : MonoBehaviour {
	List<Material> materials = new List<Material>();
	public GameObject body, clothing, hair, lockBtn, videoBtn;
	public AudioSource buttonAudio;
	public Color[] color;
	Service service;
	public static ChangerColor instance;
	void Awake () {
		instance = this;
		service = GameObject.Find("Main Camera").GetComponent<Service>();
		for (int i = 0; i < body.GetComponent<SkinnedMeshRenderer>().materials.Length; i++) {
			materials.Add(body.GetComponent<SkinnedMeshRenderer>().materials[i]);
		}
		for (int i = 0; i < clothing.GetComponent<SkinnedMeshRenderer>().materials.Length; i++) {
			materials.Add(clothing.GetComponent<SkinnedMeshRenderer>().materials[i]);
		}
		for (int i = 0; i < hair.GetComponent<MeshRenderer>().materials.Length; i++) {
			materials.Add(hair.GetComponent<MeshRenderer>().materials[i]);
		}
		if (GlobalValue.VideoAppear == 1) {
			videoBtn.SetActive(true);
		}else {
			videoBtn.SetActive(false);
		}
		// Color 0 is marked unlocked here, so the default color never shows the lock.
		PlayerPrefs.SetInt("Color0", 1);
		StartColor();
	}
	public void Left () {
		buttonAudio.Play();
		int currentIndex = PlayerPrefs.GetInt("ColorIndex", 0);
		currentIndex--;
		// Going below 0 wraps to 9, so color needs at least ten entries.
		if (currentIndex < 0) {
			currentIndex = 9;
		}
		foreach (Material m in materials) {
			m.color = color[currentIndex];
		}
		PlayerPrefs.SetInt("ColorIndex", currentIndex);
		IsUnlock(currentIndex);
	}
	public void Right () {
		buttonAudio.Play();
		int currentIndex = PlayerPrefs.GetInt("ColorIndex", 0);
		currentIndex++;
		// Going past 9 wraps back to 0.
		if (currentIndex > 9) {
			currentIndex = 0;
		}
		foreach (Material m in materials) {
			m.color = color[currentIndex];
		}
		PlayerPrefs.SetInt("ColorIndex", currentIndex);
		IsUnlock(currentIndex);
	}
	void StartColor () {
		foreach (Material m in materials) {
			m.color = color[PlayerPrefs.GetInt("ColorIndex", 0)];
		}
		IsUnlock(PlayerPrefs.GetInt("ColorIndex", 0));
	}
	public void IsUnlock (int index) {
		// A missing key reads as 0, so a color whose flag was never set to 1 shows the lock.
		if (PlayerPrefs.GetInt("Color" + index.ToString(), 0) == 1) {
			lockBtn.SetActive(false);
		}else {
			lockBtn.SetActive(true);
		}
	}
	public void Buy () {
		service.CallVideo(2);
	}
}
