/*
 * Plain data holder for one character and two acquired flags.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

namespace pelvitor
{
    public class TargetCharData
    {
        public char c;
        public bool isGot;
        public bool isRealGot;
    }
}
