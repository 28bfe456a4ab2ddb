/*
 * Holds shared layout constants and sound names. Init must run before mScreenWidthInUnit,
 * mScreenWidthInUIPix or mMaxWorldXPos are read, because it derives them from the current screen's
 * aspect ratio.
 */
using UnityEngine;
namespace pelvitor
{
    public static class GP
    {

        public static float mScreenWidthInUIPix = 640f;
        public static float mScreenHeightInUIPix = 1136f;
        public static float mScreenWidthInUnit;
        public static float mScreenHeightInUnit = 10f;


        public const string mButtonCommonSound = "button_click";
        public const string mGetScoreSound = "get_score";
        public const string mGetLetterSound = "get_letter";
        public const string mFailedSound = "failed";

        public static float mMaxWorldXPos;

        public static float mDesignScreenWidth = 1136;
        public static float mDesignScreenHeight = 640;

        public static float mBlockCreateWaitTime = 0.5f;


        /// <summary>
        /// Example for a 1080x1920 screen: the width in units is 1080/1920*10 = 5.625, the UI width
        /// is 0.5625*1136 = 639, and mMaxWorldXPos is 2.8125, which is half the width in units.
        /// </summary>
        public static void Init()
        {
            mScreenWidthInUnit = Screen.width * 1.0f / (Screen.height) * mScreenHeightInUnit;
            mScreenWidthInUIPix = Screen.width * 1.0f / Screen.height * mScreenHeightInUIPix;
            mMaxWorldXPos = mScreenWidthInUnit / 2f;
        }

    }
}
