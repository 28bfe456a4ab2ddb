using UnityEngine;

namespace pelvitor
{
    /// <summary>
    /// Keeps a busy flag per block track; the scene sizes the list, one flag a track.
    /// </summary>
    public class BlockManager : MonoBehaviour
    {
        static BlockManager mInstance = null;
        public static BlockManager Instance
        {
            get
            {
                return mInstance;
            }
        }

        public bool[] mTrackStatusList;

        void Awake()
        {
            mInstance = this;
        }

        public void ClearTrackStatus(int trackIndex)
        {
            mTrackStatusList[trackIndex] = false;
        }
    }
}
