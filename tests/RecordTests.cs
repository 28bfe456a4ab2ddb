/*
 * Checks that the best score survives a new run only in encrypted form, that missing, negative or
 * unreadable stored scores read as zero, and that MyDESClass encrypts the same way every time and
 * reverses its own output.
 */
using UnityEngine;
using Xunit;

namespace pelvitor.Tests
{
    public class RecordTests : SceneTest
    {
        [Fact]
        public void BestScoreIsSavedEncryptedAndReadOnTheNextRun()
        {
            Add<PlayerRecord>("Record").SetBestScore(42);
            // The default of "42" also makes this fail if nothing was written under BestScore.
            Assert.NotEqual("42", PlayerPrefs.GetString("BestScore", "42"));
            StubHost.NewRun();
            Assert.Equal(42, Add<PlayerRecord>("Record").GetBestScore());
        }

        [Fact]
        public void MissingNegativeOrUndecryptableScoresReadZero()
        {
            PlayerRecord record = Add<PlayerRecord>("Record");
            Assert.Equal(0, record.GetBestScore());
            record.SetBestScore(-5);
            Assert.Equal(0, record.GetBestScore());
            Assert.Equal(0, Add<PlayerRecord>("Record").GetBestScore());
            // A stored value that does not decrypt to a score must give zero, not an exception.
            PlayerPrefs.SetString("BestScore", "bm90IGEgY2lwaGVy");
            Assert.Equal(0, Add<PlayerRecord>("Record").GetBestScore());
        }

        [Fact]
        public void EncryptedStringsDecryptBackAndAlwaysEncryptAlike()
        {
            foreach (string text in new[] { "42 saveinterval42", "分数 naïve" })
            {
                string cipher = MyDESClass.EncryptStr(text);
                Assert.NotEqual(text, cipher);
                Assert.Equal(cipher, MyDESClass.EncryptStr(text));
                Assert.Equal(text, MyDESClass.DecryptStr(cipher));
            }
            // Input that is not Base64 yields an empty string.
            Assert.Equal("", MyDESClass.DecryptStr("not base64!"));
        }
    }
}
