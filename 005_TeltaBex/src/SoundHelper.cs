/*
 * Plays voice prompts in one of two ways, picked by GlobalStatic.SoundType: queued .wav files
 * played on one background thread, or text handed to a speech object. Callers put file paths on a
 * concurrent queue and signal a manual-reset event. The worker waits on that event while the queue
 * is empty, then dequeues and plays one path at a time, so clips play in order and never overlap.
 * StartPlay must run before queued files are heard. StopPlay sets a stop flag, wakes the worker
 * and aborts it.
 */
using GlobalParams;
using LogFileHelper;
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Media;
using System.Threading;
using Lantatra.TMessages;
namespace TeltaBex
{
    public class SoundHelper
    {
        private Thread ethread;
        /// <summary>
        /// The constructor creates this event already signaled, so the worker's first pass does not
        /// block.
        /// </summary>
        private ManualResetEvent _exitMainEvent;
        private ConcurrentQueue<string> _queue;
        private SoundSpeech soundSpeech;
        private string _fileExtension;
        private string _maleWavDir;
        private bool _isStop = false;
        public void StartPlay()
        {
            _isStop = false;
            // A second call while a worker exists only clears the stop flag and starts no new
            // thread.
            if (ethread == null)
            {
                var ss = new SoundPlayer();
                ethread = new Thread(delegate () {
                    while (true)
                    {
                        try
                        {
                            if (_queue.IsEmpty)
                            {
                                // Blocks until an enqueue or StopPlay sets the event, then resets
                                // it so the next empty queue blocks again.
                                _exitMainEvent.WaitOne();
                                _exitMainEvent.Reset();
                            }
                            // The flag is read only after a wait or while the queue is non-empty,
                            // and ends the loop for good.
                            if (_isStop == true)
                            {
                                break;
                            }
                            string fileName = "";
                            bool isOk = this._queue.TryDequeue(out fileName);
                            if (isOk)
                            {
                                ss.SoundLocation = fileName;
                                // PlaySync returns only when the clip ends, which keeps queued
                                // clips from overlapping.
                                ss.PlaySync();
                            }
                        }
                        catch (Exception ex)
                        {
                            // After any failure the player is replaced with a new one, so later
                            // clips can still play.
                            LoggerManagerHelp.AddInfo(Str.SN5000, ex);
                            try
                            {
                                ss.Stop();

                                ss = null;
                                ss = new SoundPlayer();
                            }
                            catch
                            {

                            }
                        }
                    }
                });
                ethread.IsBackground = true;
                ethread.Start();
            }
        }
        /// <summary>
        /// 放入播放队列
        /// </summary>
        public bool PlaySound(string str)
        {
            // Value 0 selects file playback. Any other value speaks the text at the global speed
            // and always returns true.
            if (GlobalStatic.SoundType == 0)
            {
                string fileName = Path.Combine(_maleWavDir, str + _fileExtension);
                // When no file matches, nothing is queued and false is returned.
                if (!File.Exists(fileName))
                {
                    return false;
                }
                _queue.Enqueue(fileName);
                _exitMainEvent.Set();
                return true;
            }
            soundSpeech.Rate = GlobalStatic.SoundSpeed;
            soundSpeech.PlayAsync(str);
            return true;
        }
        /// <summary>
        /// 播放收款金额
        /// </summary>
        /// <param name="_money"></param>
        public void PlayReceiveMoney(decimal _money)
        {
            if (GlobalStatic.SoundType == 0)
            {
                // Each character of the converted amount plus suffix is looked up as its own file;
                // for a character X that file is X.wav. Characters with no file are skipped
                // silently.
                string str = new ConvertMoney().ConvertSum(_money) + Str.SN0;
                char[] moneys = str.ToCharArray();
                for (int i = 0; i < moneys.Length; i++)
                {
                    char m = moneys[i];
                    string fileName = Path.Combine(_maleWavDir, m + _fileExtension);
                    if (File.Exists(fileName))
                    {
                        _queue.Enqueue(fileName);
                    }
                }
                // Signals once after all characters are queued, so the worker plays them back to
                // back.
                _exitMainEvent.Set();
            }
            else
            {
                soundSpeech.Rate = GlobalStatic.SoundSpeed;
                soundSpeech.PlayAsync(_money + Str.SN0);
            }
        }
        /// <summary>
        /// Uses the given type and speed instead of the global settings. The speech branch ignores
        /// str.
        /// </summary>
        public void PlaySoundTest(string str, int type, int speed)
        {
            if (type == 0)
            {
                string fileName = Path.Combine(_maleWavDir, str + _fileExtension);
                if (File.Exists(fileName))
                {
                    _queue.Enqueue(fileName);
                    _exitMainEvent.Set();
                }
            }
            else
            {
                soundSpeech.Rate = speed;
                soundSpeech.PlayAsyncTest();
            }
        }
        public void StopPlay()
        {
            try
            {
                _isStop = true;

                // Wakes a worker blocked in WaitOne so it can see the stop flag.
                _exitMainEvent.Set();
                try
                {
                    ethread.Abort();
                }
                catch
                {
                }
                // Cleared so a later StartPlay creates a fresh worker.
                ethread = null;
            }
            catch (Exception ex)
            {
                LoggerManagerHelp.AddWarn(Str.SN1006, ex);
            }
        }
        public SoundHelper()
        {
            _queue = new ConcurrentQueue<string>();
            _exitMainEvent = new ManualResetEvent(true);
            soundSpeech = new SoundSpeech();
            _fileExtension = ".wav";
            _maleWavDir = Path.Combine(GlobalStatic.AppStartPath, Str.SN52);
        }
    }
}
