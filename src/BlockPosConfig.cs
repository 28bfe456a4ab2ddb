/*
 * Caches scene reference points. Awake stores the instance and copies the player's top and bottom
 * marker Y positions into static fields. The static getters read the upper corner objects' world
 * positions through that instance, so they need Awake to have run first.
 */
using UnityEngine;

public class BlockPosConfig : MonoBehaviour
{
    /// <summary>
    /// Set in each Awake, so a later instance overwrites an earlier one.
    /// </summary>
    private static BlockPosConfig mInstance = null;

    public GameObject mGameRightUpperObj;
    public GameObject mGameLeftUpperObj;

    public GameObject mPlayerTopMostPoint;
    public GameObject mPlayerDownMostPoint;

    /* The block track's cube's top most position */
    public static float mBlockTrackTopMostYPos = 3.5f;

    public static Vector2 mPlayerInitAnchoredPosition = new Vector2(0, -191);

    public static float mPlayerTopMostYPos;
    public static float mPlayerDownMostYPos;


    void Awake()
    {
        mInstance = this;
        InitData();
    }

    private void InitData()
    {
        mPlayerTopMostYPos = mPlayerTopMostPoint.transform.position.y;
        mPlayerDownMostYPos = mPlayerDownMostPoint.transform.position.y;
    }

    public static Vector3 GetGameRightUpperPos()
    {
        return mInstance.mGameRightUpperObj.transform.position;
    }

    public static Vector3 GetGameLeftUpperPos()
    {
        return mInstance.mGameLeftUpperObj.transform.position;
    }
}
