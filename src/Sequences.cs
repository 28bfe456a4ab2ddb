/*
 * Plays a four-loop yoyo sequence: the target rises while rotating, then squashes, drifting
 * sideways throughout.
 */
using DG.Tweening;
using UnityEngine;

public class Sequences : MonoBehaviour
{
    public Transform target;

    void Start() {

        Sequence s = DOTween.Sequence();
        s.Append(target.DOMoveY(2, 1));
        s.Join(target.DORotate(new Vector3(0, 135, 0), 1));
        s.Append(target.DOScaleY(0.2f, 1));
    
        // Duration() is 2 s here: two 1 s appends, with the join overlapping the first.
        s.Insert(0, target.DOMoveX(4, s.Duration()).SetRelative());

        s.SetLoops(4, LoopType.Yoyo);
        
    }
}
