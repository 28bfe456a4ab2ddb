/*
 * Keeps the best score across scene loads and stores it in PlayerPrefs as encrypted text. Awake
 * loads the stored value, and SetBestScore updates memory and writes to storage at once. GetDesInt
 * reverses the format SaveDesInt writes, clamping any negative or unreadable value to 0.
 */
using UnityEngine;
namespace pelvitor
{
    public class PlayerRecord : MonoBehaviour
    {
    	private static PlayerRecord _instance = null;
    	public static PlayerRecord Instance
    	{
    		get
    		{
    			return _instance;
    		}
    	}
        int mBestScore;
        string mBestScoreStr = "BestScore";
        /// <summary>
        /// Only the first PlayerRecord becomes Instance, but every PlayerRecord is still kept
        /// across scene loads and loads the score.
        /// </summary>
        void Awake()
        {
            if (_instance == null)
            {
                _instance = this;
            }
            GameObject.DontDestroyOnLoad(this.gameObject);
            InitData();

        }
        public void SetBestScore(int val)
        {
            mBestScore = val;
            SaveBestScore();
        }
        public void SaveBestScore()
        {
            SaveDesInt(mBestScoreStr, mBestScore);
        }
        void LoadBestScore()
        {
            mBestScore = GetDesIntWithDefault(mBestScoreStr, 0);
        }
        public int GetBestScore()
        {
            if (mBestScore < 0)
                mBestScore = 0;
            return mBestScore;
        }
        void InitData()
        {
            LoadBestScore();
        }
        /// <summary>
        /// A missing key gives defaultValue. A key whose text cannot be decrypted or parsed gives 0
        /// from GetDesInt, not defaultValue.
        /// </summary>
        public int GetDesIntWithDefault(string key, int defaultValue)
        {
            if (!HasRecordData(key))
                return defaultValue;
            return GetDesInt(key);
        }
        public int GetDesInt(string key)
        {
            string storedStr = PlayerPrefs.GetString(key, string.Empty);
            if (storedStr == string.Empty)
                return 0;
            string pstr = MyDESClass.DecryptStr(storedStr);
            if (pstr == string.Empty)
                return 0;
            // Only the first space-separated token holds the value. For 42 the saved plain text is
            // "42 saveinterval42", so parStrs[0] is "42".
            string[] parStrs = pstr.Split(' ');
            string valstr = parStrs[0];
            if (valstr == string.Empty)
                return 0;
            int v = 0;
            if (int.TryParse(valstr, out v))
            {
                if (v < 0) v = 0;
                return v;
            }
            return 0;
        }
        public void SaveDesInt(string key, int val)
        {
            if (val < 0) val = 0;
            string savestr = val.ToString() + " " + "saveinterval" + val.ToString();
            string estr = MyDESClass.EncryptStr(savestr);
            PlayerPrefs.SetString(key, estr);
            // Save writes the preferences to disk immediately instead of waiting for the
            // application to quit.
            PlayerPrefs.Save();

        }
        public bool HasRecordData(string str)
        {
            return PlayerPrefs.HasKey(str);
        }

    }
}
