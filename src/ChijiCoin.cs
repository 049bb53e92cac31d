/*
 * Launches a coin upward and randomly sideways, removes it after three seconds, and credits a
 * small green coin as soon as it spawns.
 */
using UnityEngine;

public class ChijiCoin : MonoBehaviour
{
	public Rigidbody2D rigid;

	void Start ()
	{
		rigid.AddForce(Vector2.up * Random.Range(3.0f, 6.0f), ForceMode2D.Impulse);
		rigid.AddForce(Vector2.right * Random.Range(-3.0f, 3.0f), ForceMode2D.Impulse);
		Destroy(gameObject, 3.0f);

		GameEventsCollection.instance.GetCoin(CoinType.GreenSmallCoin);
	}

}
