using UnityEngine;
using DG.Tweening;

public class Basics : MonoBehaviour {
    public Transform cubeA;
    public Transform cubeB;

    void Start() {
        // Setup DOTween
        DOTween.Init(false, true, LogBehaviour.ErrorsOnly);

        // Move an object by (-2, 2, 0) in 1 second, then yoyo it back and forth infinitely
        cubeA.DOMove(new Vector3(-2f, 2f, 0f), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // Animate 3 values infinitely from start to specified value and viceversa
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2f, 2f, 0f), 1f).SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
