using DG.Tweening;
using UnityEngine;

public class Basics : MonoBehaviour
{
    public Transform cubeA;
    public Transform cubeB;
    
    void Start()
    {
        // Init runs before any tween is created; safe mode stops tweens whose target is destroyed
        // instead of throwing.
        DOTween.Init(recycleAllTweens:false, useSafeMode:true, logBehaviour:LogBehaviour.ErrorsOnly);

        // Simple doTween method which, for example, moves a Transform
        cubeA.DOMove(new Vector3(-2, 2, 0), 1).SetRelative().SetLoops(-1, LoopType.Yoyo);

        // Same movement on a Vector3,
        // except for the fact that we're using an external getter and setter this time:
        DOTween.To(() => cubeB.position, x => cubeB.position = x, new Vector3(-2, 2, 0), 1)
               .SetRelative().SetLoops(-1, LoopType.Yoyo);
    }
}
