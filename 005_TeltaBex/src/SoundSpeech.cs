using System;
using System.Runtime.CompilerServices;
using System.Speech.Synthesis;
using Lantatra.TMessages;
using LogFileHelper;

namespace TeltaBex
{
    /// <summary>
    /// 语音合成播报（System.Speech）。合成器在第一次播报时才创建，所以没有语音引擎的机器上也能创建本类；
    /// 播报失败只写日志。
    /// </summary>
    public class SoundSpeech
    {
        // Held as object: a field of type SpeechSynthesizer would need System.Speech as soon as this
        // class loads.
        private object synthesizer;

        /// <summary>
        /// 语速（-10 到 10，设置中限定为 -4 到 4）
        /// </summary>
        public int Rate { get; set; }

        /// <summary>
        /// 异步播报文字
        /// </summary>
        public void PlayAsync(string text)
        {
            try
            {
                Speak(text);
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddWarn("语音播报失败：" + text, ex);
            }
        }

        /// <summary>
        /// 试听：按当前语速播报一个金额
        /// </summary>
        public void PlayAsyncTest()
        {
            PlayAsync(1 + Str.SN0);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private void Speak(string text)
        {
            if (synthesizer == null)
            {
                synthesizer = new SpeechSynthesizer();
            }
            SpeechSynthesizer speech = (SpeechSynthesizer)synthesizer;
            speech.Rate = Rate;
            speech.SpeakAsync(text);
        }
    }
}
