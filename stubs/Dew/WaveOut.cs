// Stand-in for the outside Dew.* DSP library, written from this program's calls:
// the waveOut functions (MMSystem, AudioSignalFunctions), their structures, and the callback
// window of AudioSignal. They stand for a sound device: queued buffers are "played" in real time
// by a worker thread, which marks each one done and reports it to the callback window's
// AudioSignal (BufferDone), so playback runs to its end. No sound is made.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Runtime.InteropServices;
using System.Threading;

namespace Dew.Signal
{
    [StructLayout(LayoutKind.Sequential)]
    public struct wavehdr_tag
    {
        public IntPtr lpData;
        public uint dwBufferLength;
        public uint dwBytesRecorded;
        public IntPtr dwUser;
        public uint dwFlags;
        public uint dwLoops;
        public IntPtr lpNext;
        public IntPtr reserved;
    }

    [StructLayout(LayoutKind.Sequential)]
    public struct mmtime_tag
    {
        public uint wType;
        public uint sample;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct tWAVEFORMATEX
    {
        public ushort wFormatTag;
        public ushort nChannels;
        public uint nSamplesPerSec;
        public uint nAvgBytesPerSec;
        public ushort nBlockAlign;
        public ushort wBitsPerSample;
        public ushort cbSize;
    }

    [StructLayout(LayoutKind.Sequential, Pack = 2)]
    public struct WAVEFORMATEXTENSIBLE
    {
        public tWAVEFORMATEX Format;
    }

    /// <summary>The window that receives the device's buffer-done reports for one AudioSignal.</summary>
    public sealed class TAudioWindow
    {
        static readonly Dictionary<int, AudioSignal> owners = new Dictionary<int, AudioSignal>();
        static int last;
        readonly int id;

        internal TAudioWindow(AudioSignal owner)
        {
            lock (owners) { id = ++last; owners[id] = owner; }
        }

        public IntPtr Handle => new IntPtr(id);

        internal void Release() { lock (owners) owners.Remove(id); }

        internal static AudioSignal Owner(uint handle)
        {
            lock (owners) return owners.TryGetValue((int)handle, out var s) ? s : null;
        }
    }

    public static class AudioSignalFunctions
    {
        /// <summary>
        /// uDeviceID, dwInstance and the WAVE_FORMAT_QUERY flag are ignored here, and no
        /// MM_WOM_OPEN report is sent. The Windows function opens the chosen device, only checks
        /// the format when asked to query, and sends the open message to a callback window.
        /// </summary>
        public static uint waveOutOpen(ref IntPtr phwo, uint uDeviceID, ref WAVEFORMATEXTENSIBLE pwfx, uint dwCallback, uint dwInstance, uint fdwOpen) =>
            WaveOutDevice.Open(ref phwo, ref pwfx, dwCallback, fdwOpen);
        public static uint waveOutPrepareHeader(IntPtr hwo, IntPtr pwh, uint cbwh) => WaveOutDevice.Call(hwo, d => d.Prepare(pwh, true));
        public static uint waveOutUnprepareHeader(IntPtr hwo, IntPtr pwh, uint cbwh) => WaveOutDevice.Call(hwo, d => d.Prepare(pwh, false));
        public static uint waveOutWrite(IntPtr hwo, IntPtr pwh, uint cbwh) => WaveOutDevice.Call(hwo, d => d.Write(pwh));

        public static string AWaveOutGetErrorText(int Err)
        {
            switch (Err)
            {
                case 0: return "No error.";
                case 5: return "Invalid wave output handle.";
                case 32: return "Unsupported wave format.";
                case 33: return "Buffers are still queued.";
                case 34: return "The wave header is not prepared.";
                default: return "Wave output error " + Err + ".";
            }
        }
    }

    public static class MMSystem
    {
        public static uint waveOutClose(IntPtr hwo) => WaveOutDevice.Call(hwo, d => d.Close(hwo));
        public static uint waveOutPause(IntPtr hwo) => WaveOutDevice.Call(hwo, d => d.Pause(true));
        public static uint waveOutRestart(IntPtr hwo) => WaveOutDevice.Call(hwo, d => d.Pause(false));
        public static uint waveOutReset(IntPtr hwo) => WaveOutDevice.Call(hwo, d => d.Reset());

        /// <summary>Position in samples (wType 2) of the buffers played since opening or the last reset.</summary>
        public static uint waveOutGetPosition(IntPtr hwo, ref mmtime_tag pmmt, uint cbmmt)
        {
            var d = WaveOutDevice.Find(hwo);
            if (d == null) return 5;
            // The requested wType is ignored, and the count grows only when a whole buffer ends.
            // Windows reports the current sample inside the playing buffer.
            pmmt.wType = 2;
            pmmt.sample = d.Samples;
            return 0;
        }
    }

    sealed class WaveOutDevice
    {
        const uint Done = 1, Prepared = 2, InQueue = 0x10;
        static readonly Dictionary<IntPtr, WaveOutDevice> open = new Dictionary<IntPtr, WaveOutDevice>();
        static int last;
        static readonly int flagsOffset = (int)Marshal.OffsetOf(typeof(wavehdr_tag), "dwFlags");

        readonly object sync = new object();
        readonly Queue<IntPtr> queue = new Queue<IntPtr>();
        readonly AudioSignal target;
        readonly double bytesPerSecond;
        readonly int blockAlign;
        bool paused, closed;
        int generation;
        uint samples;

        WaveOutDevice(tWAVEFORMATEX f, AudioSignal target)
        {
            bytesPerSecond = f.nAvgBytesPerSec;
            blockAlign = f.nBlockAlign;
            this.target = target;
            new Thread(Run) { IsBackground = true, Name = "waveOut device stand-in" }.Start();
        }

        internal static uint Open(ref IntPtr handle, ref WAVEFORMATEXTENSIBLE format, uint callback, uint flags)
        {
            var f = format.Format;
            // Only integer PCM (tag 1) of 8 to 32 bits is accepted here, while Windows also opens
            // other formats a driver supports, such as WAVE_FORMAT_EXTENSIBLE.
            if (f.wFormatTag != 1 || f.nChannels == 0 || f.nSamplesPerSec == 0 || f.wBitsPerSample % 8 != 0
                || f.wBitsPerSample == 0 || f.wBitsPerSample > 32 || f.nBlockAlign != f.nChannels * f.wBitsPerSample / 8)
                return 32;
            // With CALLBACK_WINDOW the reports go to the AudioSignal behind that window.
            var target = (flags & 0x70000) == 0x10000 ? TAudioWindow.Owner(callback) : null;
            lock (open)
            {
                handle = new IntPtr(++last);
                open[handle] = new WaveOutDevice(f, target);
            }
            return 0;
        }

        internal static WaveOutDevice Find(IntPtr handle)
        {
            lock (open) return open.TryGetValue(handle, out var d) ? d : null;
        }

        internal static uint Call(IntPtr handle, Func<WaveOutDevice, uint> f)
        {
            var d = Find(handle);
            return d == null ? 5u : f(d);
        }

        internal uint Samples { get { lock (sync) return samples; } }

        static uint Flags(IntPtr h) => (uint)Marshal.ReadInt32(h, flagsOffset);
        static void Flags(IntPtr h, uint v) => Marshal.WriteInt32(h, flagsOffset, (int)v);

        internal uint Prepare(IntPtr h, bool prepare)
        {
            lock (sync)
            {
                if ((Flags(h) & InQueue) != 0) return 33;
                Flags(h, prepare ? Flags(h) | Prepared : Flags(h) & ~Prepared);
                return 0;
            }
        }

        internal uint Write(IntPtr h)
        {
            lock (sync)
            {
                if ((Flags(h) & Prepared) == 0) return 34;
                Flags(h, (Flags(h) | InQueue) & ~Done);
                queue.Enqueue(h);
                Monitor.PulseAll(sync);
                return 0;
            }
        }

        internal uint Pause(bool pause)
        {
            lock (sync) { paused = pause; Monitor.PulseAll(sync); }
            return 0;
        }

        /// <summary>Stops playback: every queued buffer is marked done and dropped (without a report).</summary>
        internal uint Reset()
        {
            lock (sync)
            {
                // Windows also returns each buffer dropped by a reset through the callback, but
                // here DeviceDone is not called for them.
                foreach (var h in queue) Flags(h, (Flags(h) | Done) & ~InQueue);
                queue.Clear();
                generation++;
                samples = 0;
                Monitor.PulseAll(sync);
            }
            return 0;
        }

        internal uint Close(IntPtr handle)
        {
            lock (sync)
            {
                if (queue.Count > 0) return 33;
                closed = true;
                Monitor.PulseAll(sync);
            }
            lock (open) open.Remove(handle);
            return 0;
        }

        /// <summary>Plays the queue in order, each buffer taking its length in time (paused time
        /// does not count), then marks it done and reports it.</summary>
        void Run()
        {
            var clock = Stopwatch.StartNew();
            double remaining = -1;
            int played = -1;
            for (;;)
            {
                lock (sync)
                {
                    while (!closed && (queue.Count == 0 || paused)) Monitor.Wait(sync);
                    if (closed) return;
                    IntPtr h = queue.Peek();
                    if (remaining < 0 || played != generation)
                    {
                        played = generation;
                        // Each buffer plays once: dwLoops and the loop flags, which Windows
                        // honours, are never read.
                        remaining = Marshal.ReadInt32(h, IntPtr.Size) / bytesPerSecond;
                    }
                    double start = clock.Elapsed.TotalSeconds;
                    if (remaining > 0) Monitor.Wait(sync, TimeSpan.FromSeconds(remaining));
                    if (closed) return;
                    if (played != generation) { remaining = -1; continue; }
                    remaining -= clock.Elapsed.TotalSeconds - start;
                    if (remaining > 0) continue;
                    remaining = -1;
                    queue.Dequeue();
                    Flags(h, (Flags(h) | Done) & ~InQueue);
                    samples += (uint)(Marshal.ReadInt32(h, IntPtr.Size) / blockAlign);
                }
                // DeviceDone runs on this worker thread, whereas Windows posts MM_WOM_DONE to the
                // window and the window's own thread handles it.
                try { target?.DeviceDone(); }
                catch (Exception) { }
            }
        }
    }
}
