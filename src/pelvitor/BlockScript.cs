/*
 * Drives a UI block that slides horizontally across a track and is then hidden. StartAction
 * enables the collider, randomizes scale and duration, and tweens the block 10 units away from its
 * starting side. Finishing the trip frees its track in BlockManager and deactivates the block.
 * OnSuccessTouch frees the track early, kills the move and shrinks the block before deactivating
 * it. Subclasses hook the Unity lifecycle through the virtual OnAwake, OnStart and OnUpdate.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

namespace pelvitor
{
    public class BlockScript : MonoBehaviour
    {
        public Image mSpriteImage;
        public Text mText;

        public bool isCanMoveRight = true;
        public bool isCanMoveLeft = true;

        /// <summary>
        /// Horizontal distance each block travels per StartAction.
        /// </summary>
        float mBlockCreateDistance = 10f;

        /// <summary>
        /// Stays -1 until assigned, and is passed to BlockManager.ClearTrackStatus when the block
        /// leaves.
        /// </summary>
        int mTrackIndex = -1;

        Collider2D mCollider2D;

        void Awake()
        {
            // Must run before EnableCollider or StartAction is used.
            mCollider2D = GetComponent<Collider2D>();
            OnAwake();
        }

        public Color GetSpriteColor()
        {
            return mSpriteImage.color;
        }

        public int TrackIndex
        {
            get { return mTrackIndex; }
            set
            {
                mTrackIndex = value;
            }
        }

        // Use this for initialization
        void Start()
        {
            OnStart();
        }

        // Update is called once per frame
        void Update()
        {
            OnUpdate();
        }

        public bool EnableCollider
        {
            get { return mCollider2D.enabled; }
            set
            {
                mCollider2D.enabled = value;
            }
        }

        public virtual void OnAwake()
        {

        }

        public virtual void OnStart()
        {

        }

        public virtual void OnUpdate()
        {

        }

        public virtual void StartAction(Vector3 startPos)
        {
            EnableCollider = true;
            // Blocks starting left of x = -1 move right, others move left. For example, x = -3
            // ends at 7, and x = 3 ends at -7.
            bool isInitLeft = startPos.x < -1f;

            mText.gameObject.SetActive(true);
            // The 10-unit trip takes 2 to 4 s.
            float blockMoveDuration = Random.Range(2f, 4f);
            float blockScale = Random.Range(0.4f, 0.6f);
            transform.localScale = new Vector3(blockScale, blockScale, blockScale);
            transform.position = startPos;
            transform.localEulerAngles = Vector3.zero;

            Vector3 dest = startPos;
            if (isInitLeft)
            {
                dest.x += mBlockCreateDistance;
            }
            else
            {
                dest.x -= mBlockCreateDistance;
            }

            transform.DOMove(dest, blockMoveDuration).SetEase(Ease.Linear).OnComplete(OnTweenFinish);
        }

        public void OnSuccessTouch()
        {
            BlockManager.Instance.ClearTrackStatus(TrackIndex);
            // Stops the running move so OnTweenFinish cannot clear the track again or hide the
            // block mid-shrink.
            transform.DOKill(false);
            Vector3 dest = new Vector3(0.1f, 0.1f, 0.1f);
            transform.DOScale(dest, 0.5f).SetEase(Ease.Linear).OnComplete(OnScaleFinish);
        }

        void OnScaleFinish()
        { 
            gameObject.SetActive(false);
        }

        void OnTweenFinish()
        { 
            BlockManager.Instance.ClearTrackStatus(TrackIndex);
            gameObject.SetActive(false);
        }

        public void SetText(string str)
        { 
            mText.text = str;
        }

        public string GetText()
        {
            return mText.text;
        }
    }
}
