/*
 * Checks TargetData's letter bookkeeping on "apple": each letter slot is got once, a slot counts
 * as really got only after it was got, random needed letters come only from slots not yet got, and
 * words are cut to eight characters.
 */
using System.Collections.Generic;
using Xunit;

namespace pelvitor.Tests
{
    public class TargetDataTests
    {
        [Fact]
        public void RepeatedLettersAreCaughtOneByOneAndFinishOnlyWhenReallyGot()
        {
            var target = new TargetData();
            target.SetTargetStr("apple");
            target.OnRealGetOneChar('a', 0);
            // Index 9 lies past the word and is accepted without throwing.
            target.OnRealGetOneChar('a', 9);
            // Each p fills the first free matching slot, 1 and then 2; a third p finds none and
            // gives -1.
            Assert.Equal(1, target.OnGetOneChar('p'));
            Assert.Equal(2, target.OnGetOneChar('p'));
            Assert.Equal(-1, target.OnGetOneChar('p'));
            foreach (char c in "ale")
            {
                target.OnGetOneChar(c);
            }
            // With all five letters got, 's' comes back as the fallback.
            Assert.Equal('s', target.GetRandomNeedChar());
            for (int i = 1; i < 5; i++)
            {
                // The character passed is not checked against the slot here.
                target.OnRealGetOneChar(' ', i);
            }
            // Slot 0 was marked really got before it was got, so that mark did not count.
            Assert.False(target.IsFinished());
            target.OnRealGetOneChar('a', 0);
            Assert.True(target.IsFinished());
        }

        [Fact]
        public void RandomNeededLettersAreOnlyThoseNotYetGot()
        {
            var target = new TargetData();
            target.SetTargetStr("apple");
            target.OnGetOneChar('a');
            target.OnGetOneChar('p');
            target.OnGetOneChar('p');
            var seen = new HashSet<char>();
            for (int i = 0; i < 200; i++)
            {
                seen.Add(target.GetRandomNeedChar());
            }
            // The 200 draws are relied on to hit both remaining letters.
            Assert.Equal(new HashSet<char> { 'l', 'e' }, seen);
        }

        [Fact]
        public void LongWordsAreCutToEightAndEmptyWordsKeepThePreviousTarget()
        {
            var target = new TargetData();
            target.SetTargetStr("basketball");
            Assert.Equal("basketba", target.GetTargetStr());
            target.SetTargetStr("");
            Assert.Equal("basketba", target.GetTargetStr());
            Assert.Equal(8, target.mCurTargetCharData.Length);
        }
    }
}
