/*
 * Singleton that returns a random entry of CharactersGraphics; integer Random.Range excludes its
 * upper bound, so every index can be picked.
 */
using UnityEngine;

public class CharacterManager : MonoBehaviour {

    public static CharacterManager instance = null;
    public GameObject[] CharactersGraphics;
    public GameObject walkparticlePrefab;
    void Awake()
    {
        instance = this;
    }

    public GameObject GetRandomChar()
    {
        return CharactersGraphics[Random.Range(0, CharactersGraphics.Length)];
    }
}
