/*
 * Plays one sequence on the target four times, back and forth; the X slide inserted at time zero
 * lasts the appended steps' two seconds.
 */
using UnityEngine;
using DG.Tweening;

public class Sequences : MonoBehaviour {
    public Transform target;

    void Start() {
        Sequence s = DOTween.Sequence();
        s.Append(target.DOMoveY(2f, 1f));
        s.Join(target.DORotate(new Vector3(0f, 135f, 0f), 1f));
        s.Append(target.DOScaleY(.2f, 1f));
        s.Insert(0f, target.DOMoveX(4f, s.Duration()).SetRelative());
        s.SetLoops(4, LoopType.Yoyo);
    }
}
