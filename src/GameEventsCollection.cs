/*
 * Static instance whose GetCoin adds one to the saved Coin count, ignoring the type.
 */
using UnityEngine;

public class GameEventsCollection : MonoBehaviour
{
    public static GameEventsCollection instance;

    void Awake()
    {
        instance = this;
    }

    public void GetCoin(CoinType type)
    {
        PlayerPrefs.SetInt("Coin", PlayerPrefs.GetInt("Coin", 0) + 1);
    }
}
