/*
 * Floating damage label that shifts 0.2 units in a random direction on spawn, shows its text after
 * a minus sign, and destroys itself after three seconds.
 */
using UnityEngine;

public class DamageText : MonoBehaviour {
    public TextMesh textMesh;
    public static DamageText instance = null;
    private void Awake()
    {
        transform.position += Random.insideUnitSphere.normalized * 0.2f;
        instance = this;
        Destroy(gameObject, 3.0f);
    }

    public void SetText(string text)
    {
        textMesh.text = "-" + text;
    }
}
