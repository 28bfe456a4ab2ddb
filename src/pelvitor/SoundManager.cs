/*
 * Plays named sound effects through a fixed set of AudioSource channels on one persistent object,
 * and remembers the on/off setting in PlayerPrefs. Awake keeps the first manager and destroys any
 * later copies, and Start adds the channels. PlaySound looks up a clip by name in the inspector
 * list and puts it on a free channel, or takes over the first channel when none is free.
 */
using UnityEngine;
namespace pelvitor
{
    public class SoundManager : MonoBehaviour
    {
        public AudioClip[] mAudipClipList;
        AudioSource[] mSoundChannelList;
        /// <summary>
        /// This is the number of sounds that can overlap; a fifth request while four sounds are
        /// playing cuts off channel 0.
        /// </summary>
        const int MAX_AUDIO_CHANNEL_COUNT = 4;
        static SoundManager mInstance = null;
        public static SoundManager Instance
        {
            get
            {
                return mInstance;
            }
        }
        bool mEnableSound = true;
        public bool EnableSound
        {
            get
            {
                return mEnableSound;
            }
            set
            {
                mEnableSound = value;
                if (mEnableSound)
                {
                    // Stores the choice in preferences; Awake reads it back on the next run.
                    PlayerPrefs.SetInt("Sound", 1);
                }
                else
                {
                    PlayerPrefs.SetInt("Sound", 0);
                }
            }
        }


        void Awake()
        {
            // A later manager destroys itself, so Instance and the channels stay with the first
            // one.
            if (mInstance != null)
            {
                Destroy(gameObject);
                return;
            }
            mInstance = this;
            mEnableSound = PlayerPrefs.GetInt("Sound", 1) != 0;
            DontDestroyOnLoad(transform.gameObject);
        }
        // Use this for initialization
        void Start()
        {
            InitData();
        }
        public void InitData()
        {
            mSoundChannelList = new AudioSource[MAX_AUDIO_CHANNEL_COUNT];
            for (int i = 0; i < MAX_AUDIO_CHANNEL_COUNT; i++)
            {
                mSoundChannelList[i] = gameObject.AddComponent<AudioSource>();

            }
        }
        void OnDestroy()
        {
            // This check ensures that destroying a rejected duplicate does not clear the live
            // Instance.
            if (mInstance == this)
                mInstance = null;
        }

        /// <summary>
        /// Clips are matched by the asset's name, and empty slots are skipped; the result is null
        /// when no clip matches.
        /// </summary>
        AudioClip GetAudioClip(string name)
        {
            for (int i = 0; i < mAudipClipList.Length; i++)
            {
                var ac = mAudipClipList[i];
                if (ac == null)
                    continue;
                if (ac.name == name)
                    return ac;
            }
            return null;
        }
        public AudioSource PlaySound(string soundName)
        {
            // The result is null when sound is off or the name is unknown, so callers must check
            // it before using the source.
            if (!EnableSound)
                return null;
            AudioClip ac = GetAudioClip(soundName);
            if (ac == null)
                return null;

            // A channel is free if it has never held a clip or has finished playing, and the first
            // free channel in array order is used.
            for (int i = 0; i < mSoundChannelList.Length; i++)
            {
                var asr = mSoundChannelList[i];
                if (asr == null)
                    continue;
                if (asr.clip == null)
                {
                    asr.clip = ac;
                    asr.Play();
                    return asr;
                }
                else
                {
                    if (!asr.isPlaying)
                    {
                        asr.clip = ac;
                        asr.Play();
                        return asr;
                    }
                }
            }

            // Every channel is busy at this point, so channel 0 is stopped and reused, which cuts
            // off whatever it was playing.
            var firstChannel = mSoundChannelList[0];
            if (firstChannel != null)
            {
                firstChannel.Stop();
                firstChannel.clip = ac;
                firstChannel.Play();
                return firstChannel;
            }
            return null;
        }
    }
}
