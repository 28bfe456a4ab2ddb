/*
 * Tracks progress toward spelling a target word of up to 8 characters, with one entry per
 * character. A letter is collected in two steps: OnGetOneChar claims the first unclaimed slot
 * holding that character and returns its index, and OnRealGetOneChar later confirms that same
 * index. IsFinished is true only when every slot is both claimed and confirmed.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
namespace pelvitor
{
    public class TargetData
    {
        string mTargetStr;
        public TargetCharData[] mCurTargetCharData;
        List<char> mTempRandomList = new  List<char>();
        public TargetData()
        {

        }
        public void SetTargetStr(string str)
        {
            // Null or empty input leaves the previous target unchanged; before any valid call,
            // mCurTargetCharData is null.
            if (str == null || str.Length == 0)
                return;
            // Longer targets are cut to their first 8 characters; for example, "BUTTERFLY" becomes
            // "BUTTERFL".
            if (str.Length > 8)
                str = str.Substring(0, 8);
            mTargetStr = str;
            mCurTargetCharData = new TargetCharData[mTargetStr.Length];
            for (int i = 0; i < mTargetStr.Length; i++)
            {
                char c = mTargetStr[i];
                TargetCharData cdata = new TargetCharData();
                cdata.c = c;
                cdata.isGot = false;
                cdata.isRealGot = false;
                mCurTargetCharData[i] = cdata;
            }
        }
        public bool IsNeedChar(char c)
        {
            for (int i = 0; i < mCurTargetCharData.Length; i++)
            {
                TargetCharData cdata = mCurTargetCharData[i];
                if (cdata.isGot)
                    continue;
                if (cdata.c == c)
                    return true;
            }
            return false;
        }
        public int GetNeedCharIndex(char c)
        {

            for (int i = 0; i < mCurTargetCharData.Length; i++)
            {
                TargetCharData cdata = mCurTargetCharData[i];
                if (cdata.isGot)
                    continue;
                if (cdata.c == c)
                    return i;
            }
            return -1;
        }
        /// <summary>
        /// Duplicate letters count once per unclaimed slot, so for "ALLEY" with nothing claimed, L
        /// is drawn twice as often as A.
        /// </summary>
        public char GetRandomNeedChar()
        {
            mTempRandomList.Clear();
            for (int i = 0; i < mCurTargetCharData.Length; i++)
            {
                TargetCharData cdata = mCurTargetCharData[i];
                if (!cdata.isGot)
                    mTempRandomList.Add(cdata.c);
            }
            if (mTempRandomList.Count == 0)
                return 's';
            // Random.Range with int arguments gives a value from 0 to 999, and the modulo maps it
            // onto the list; for example, 742 % 5 = 2 with five open slots.
            int f = Random.Range(0, 1000) % (mTempRandomList.Count);
            return mTempRandomList[f];
        }

        public string GetTargetStr()
        {
            return mTargetStr;
        }
        public string GetRichTargetStr()
        {
            return GetTargetStr();
        }
        /// <summary>
        /// Each call claims only one slot. For "ALLEY", successive calls with L return 1, then 2,
        /// then -1.
        /// </summary>
        public int OnGetOneChar(char c)
        {
            for (int i = 0; i < mCurTargetCharData.Length; i++)
            {
                TargetCharData cdata = mCurTargetCharData[i];
                if (cdata.isGot)
                    continue;
                if (cdata.c == c)
                {
                    cdata.isGot = true;
                    return i;
                }
            }
            return -1;
        }
        public void OnRealGetOneChar(char c, int index)
        {
            if (index < 0 || index >= mCurTargetCharData.Length)
                return;
            TargetCharData cdata = mCurTargetCharData[index];
            // A slot must be claimed before it can be confirmed, so an index that is out of range
            // or not yet claimed is ignored.
            if (!cdata.isGot)
                return;
            cdata.isRealGot = true;
        }
        public bool IsFinished()
        {
            for (int i = 0; i < mCurTargetCharData.Length; i++)
            {
                TargetCharData cdata = mCurTargetCharData[i];
                if (!cdata.isGot || !cdata.isRealGot)
                    return false;
            }
            return true;
        }
    }
    [System.Serializable]
    public class TargetCell
    {
        public Text mText;
        public Image mImage;
    }
    public class FlyTextParam
    {
        public Text mText;
        public char c;
        public int index;
    }
}
