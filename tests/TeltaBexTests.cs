/*
 * Tests ConvertMoney's upper-case amount text and SoundHelper's clip queue. Both sit in the
 * "Global settings" collection because the sound tests set GlobalStatic values. ClipFolder writes
 * .wav files under AppStartPath/SN52 after GlobalSettingsCollection.NewAppFolders, and Queue reads
 * SoundHelper's private _queue through reflection. The tests check which clip paths PlaySound and
 * PlayReceiveMoney enqueue, that the worker started by StartPlay drains the queue and ends on
 * StopPlay, and that SoundType 1 runs with no speech engine.
 */
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using GlobalParams;
using TeltaBex;
using Xunit;

namespace Tests
{
    [Collection("Global settings")]
    public class TeltaBexTests
    {
        /// <summary>
        /// Covers single digits, decimals, runs of zeros across 万 and 亿, and a negative amount,
        /// which gets the 负 prefix. Whole amounts still end with two fraction digits, "零零".
        /// </summary>
        [Theory]
        [InlineData("5", "伍S352零零")]
        [InlineData("1001.07", "壹S346零S340零S366壹S352零柒")]
        [InlineData("20000", "贰万零S346零S340零S366零S352零零")]
        [InlineData("123456789.12", "壹亿贰S346叁S340肆S366伍万陆S346柒S340捌S366玖S352壹贰")]
        [InlineData("-5", "负伍S352零零")]
        public void ConvertSumWritesUpperCaseDigitsAndUnits(string amount, string expected)
        {
            Assert.Equal(expected, new ConvertMoney().ConvertSum(decimal.Parse(amount)));
        }

        [Fact]
        public void ConvertSumRefusesAmountsAboveTheLimit()
        {
            // 1000000000000 and its negative both return the refusal text instead of a conversion.
            Assert.Equal("不支持一千万亿及以上金额大写！", new ConvertMoney().ConvertSum(1000000000000m));
            Assert.Equal("不支持一千万亿及以上金额大写！", new ConvertMoney().ConvertSum(-1000000000000m));
        }

        /// <summary>The app's clip folder (AppStartPath/SN52) with a clip for each given name.</summary>
        static string ClipFolder(params string[] names)
        {
            GlobalSettingsCollection.NewAppFolders();
            string dir = Path.Combine(GlobalStatic.AppStartPath, "SN52");
            Directory.CreateDirectory(dir);
            foreach (string name in names)
            {
                // The files hold plain text; the tests check only which paths are queued.
                File.WriteAllText(Path.Combine(dir, name + ".wav"), "clip");
            }
            return dir;
        }

        static ConcurrentQueue<string> Queue(SoundHelper helper)
        {
            // Reads the helper's private queue so tests can inspect what is waiting to play.
            return (ConcurrentQueue<string>)typeof(SoundHelper).GetField("_queue", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(helper);
        }

        [Fact]
        public void PlaySoundAndPlayReceiveMoneyQueueTheClipsThatExist()
        {
            // "没有" gets no clip here, so PlaySound on it must return false and queue nothing.
            string dir = ClipFolder("收款成功", "伍", "零", "S");
            // SoundType 0 is the setting these clip tests run under; the speech test below uses 1.
            GlobalStatic.SoundType = 0;
            var helper = new SoundHelper();

            Assert.True(helper.PlaySound("收款成功"));
            Assert.False(helper.PlaySound("没有"));
            helper.PlayReceiveMoney(5m);

            // After 收款成功, PlayReceiveMoney(5) queues 伍, S, 零, 零, S, all taken from the clip
            // folder.
            Assert.Equal(new[] { "收款成功", "伍", "S", "零", "零", "S" }, Queue(helper).Select(Path.GetFileNameWithoutExtension));
            Assert.All(Queue(helper), f => Assert.Equal(dir, Path.GetDirectoryName(f)));
        }

        [Fact]
        public void PlaySoundQueuesTheWaveClipNotAnMp3ForTheWavePlayer()
        {
            string dir = ClipFolder("收款成功");
            // An .mp3 with the same name sits beside the .wav, but only the .wav path is queued.
            File.WriteAllText(Path.Combine(dir, "收款成功.mp3"), "ID3");
            GlobalStatic.SoundType = 0;
            var helper = new SoundHelper();

            Assert.True(helper.PlaySound("收款成功"));
            Assert.Equal(Path.Combine(dir, "收款成功.wav"), Assert.Single(Queue(helper)));
        }

        [Fact]
        public void TheWorkerPlaysTheQueueAndStopPlayEndsIt()
        {
            ClipFolder("伍", "零");
            GlobalStatic.SoundType = 0;
            var helper = new SoundHelper();
            helper.StartPlay();
            helper.PlayReceiveMoney(5m);
            // Waits up to about 5 seconds for the worker thread to empty the queue.
            for (int i = 0; i < 100 && !Queue(helper).IsEmpty; i++)
            {
                Thread.Sleep(50);
            }
            Assert.True(Queue(helper).IsEmpty);

            // The worker is taken from the private ethread field before StopPlay; the 5-second
            // Join shows that StopPlay makes it finish.
            var worker = (Thread)typeof(SoundHelper).GetField("ethread", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(helper);
            helper.StopPlay();
            Assert.True(worker.Join(5000));
        }

        [Fact]
        public void TheSpeechBranchRunsWhereNoSpeechEngineExists()
        {
            ClipFolder();
            GlobalStatic.SoundType = 1;
            try
            {
                var helper = new SoundHelper();
                // Only the result of PlaySound is checked; the test passes as long as these calls
                // do not throw.
                Assert.True(helper.PlaySound("收款成功"));
                helper.PlayReceiveMoney(5m);
            }
            finally
            {
                // Reset in finally, so later tests in the collection run with SoundType 0 even
                // when this one fails.
                GlobalStatic.SoundType = 0;
            }
        }
    }
}
