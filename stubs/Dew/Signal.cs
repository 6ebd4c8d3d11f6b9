// Stand-in for the outside Dew.* DSP library, written from this program's calls:
// the Dew.Signal enums, the signal pipe (TSignal, TAnalysis), the WAV file reader TSignalRead
// (decoding by NWaves) and AudioSignal, the base class of the project's SignalOut.
using System;
using System.ComponentModel;
using System.IO;
using System.Runtime.InteropServices;
using Dew.Math;
using NWaves.Audio;

namespace Dew.Signal
{
    /// <summary>Filter kinds. ftMultiBand and ftMultiband are one member spelled two ways; TwoWay and
    /// Reverse are kinds of their own.</summary>
    public enum TFilterType
    {
        ftLowpass, ftHighpass, ftBandpass, ftBandstop, ftMultiBand, ftMultiband = ftMultiBand,
        TwoWay, Reverse
    }

    /// <summary>Remez design kinds. rmtBandPass and rmtBandpass are one member spelled two ways.</summary>
    public enum TRemezType
    {
        rmtBandPass, rmtBandpass = rmtBandPass, rmtHilbert, rmtDifferentiator, BandpassFirstType
    }

    /// <summary>State of a pipe element after Pull/Update: data ready or written (psReady, psDone),
    /// more pulls needed (psPartial), or no data (psEOF: end of the input).</summary>
    public enum TPipeState { psReady, psDone, psPartial, psEOF }

    public delegate bool BufferOutEvent(object Sender, ref int Frames);

    /// <summary>An element of a signal pipe: Pull takes the next block from Input and runs Update.</summary>
    public abstract class TSignal : TMtxComponent
    {
        public TVec Data { get; } = new TVec();
        public int Length { get => Data.Length; set => Data.Length = value; }
        public virtual int ChannelCount { get; set; } = 1;
        public virtual double SamplingFrequency { get; set; } = 1;
        public double BandWidthL { get; set; }
        public TSignal Input { get; set; }
        public TPipeState PipeState { get; private set; } = TPipeState.psEOF;

        public void Pull()
        {
            if (Input != null)
            {
                Input.Pull();
                if (Input.PipeState != TPipeState.psReady && Input.PipeState != TPipeState.psDone)
                {
                    PipeState = Input.PipeState;
                    return;
                }
            }
            Update();
        }

        public void Update() => PipeState = InternalUpdate();

        protected abstract TPipeState InternalUpdate();
    }

    public abstract class TAnalysis : TSignal
    {
        public event TNotifyEvent OnAfterUpdate;
        protected void FireAfterUpdate() => OnAfterUpdate?.Invoke(this);
    }

    /// <summary>Reads a WAV file and serves it in blocks of Length interleaved samples, in integer
    /// sample units (e.g. -32768..32767 for 16 bits).</summary>
    public class TSignalRead : TAnalysis
    {
        float[][] samples;
        double scale = 1;
        long position;

        public TSignalRead() { }
        public TSignalRead(IContainer Container) : this() { Container.Add(this); }

        public string FileName { get; set; }
        public double FramesPerSecond { get; set; }
        public bool Loop { get; set; }
        public TPrecision Precision { get; private set; } = TPrecision.prSmallInt;

        int FramesPerBlock => System.Math.Max(1, Length / ChannelCount);
        /// <summary>The block read next.</summary>
        public long FrameNumber { get => position / FramesPerBlock; set => position = value * FramesPerBlock; }

        public void OpenFile()
        {
            WaveFile wave;
            using (var stream = File.OpenRead(FileName)) wave = new WaveFile(stream, false);
            var format = wave.WaveFmt;
            SamplingFrequency = format.SamplingRate;
            ChannelCount = format.ChannelCount;
            Precision = format.BitsPerSample == 8 ? TPrecision.prByte : format.BitsPerSample == 16 ? TPrecision.prSmallInt
                : format.BitsPerSample == 24 ? TPrecision.prInt24 : TPrecision.prInteger;
            // NWaves gives 24-bit samples left-justified in 32 bits and float samples in -1..1.
            scale = format.AudioFormat == 3 ? 2147483648.0 : format.BitsPerSample == 24 ? 1 / 256.0 : 1;
            samples = new float[ChannelCount][];
            for (int c = 0; c < ChannelCount; c++) samples[c] = wave.Signals[c].Samples;
            position = 0;
        }

        public void CloseFile()
        {
            samples = null;
            position = 0;
        }

        /// <summary>Reads the next block into Data and raises OnAfterUpdate. With Loop the file
        /// starts again at its end; otherwise the last block is padded with zeros and then psEOF follows.</summary>
        protected override TPipeState InternalUpdate()
        {
            if (samples == null) return TPipeState.psEOF;
            long total = samples[0].Length;
            if (position >= total && !(Loop && total > 0)) return TPipeState.psEOF;
            int ch = ChannelCount, frames = Length / ch;
            Data.SetZero();
            for (int f = 0; f < frames; f++)
            {
                if (position >= total)
                {
                    if (!Loop) break;
                    position = 0;
                }
                for (int c = 0; c < ch; c++) Data.Put(f * ch + c, new TCplx(samples[c][position] * scale, 0));
                position++;
            }
            FireAfterUpdate();
            return TPipeState.psReady;
        }
    }

    /// <summary>Base of the wave output component: buffer ring, wave format and the state that the
    /// derived player drives through the waveOut functions (see WaveOut.cs).</summary>
    public abstract class AudioSignal : TSignal
    {
        protected int BufIndex;
        protected bool ContinueProcessing;
        protected bool FActive;
        protected int FBufferSize = 0x2000;
        protected int FElapsedSamples;
        protected int FilledBuffers;
        protected double FMonitorAggressiveness;
        protected float FMonitorFreq;
        protected int FNumBuffers = 4;
        protected int fOldElapsedSamples;
        protected float FOverlapping;
        protected bool FPaused;
        protected int FWaveDevice = -1;
        protected WAVEFORMATEXTENSIBLE FWaveFmtEx;
        protected TAudioWindow FWindow;
        protected bool GetAllowed;
        protected IntPtr GetPointer;
        protected int GetSize;
        protected int ProcessedBuffers;
        protected IntPtr[] PWaveHeaders = new IntPtr[0];
        protected int QueuedBuffers;
        protected IntPtr[] WaveBuffer = new IntPtr[0];
        ushort quantization = 16;

        protected AudioSignal(Component AOwner)
        {
            FWindow = new TAudioWindow(this);
            SetFormat();
        }

        public event TNotifyEvent OnStart;
        public event TNotifyEvent OnStop;

        public bool Active => FActive;
        public bool AutoPull { get; } = true;
        public int BufferSize { get => FBufferSize; set => FBufferSize = value; }
        public bool Paused { get => FPaused; set { FPaused = value; DoOnPaused(); } }
        /// <summary>Bits per sample.</summary>
        public ushort Quantization { get => quantization; set { quantization = value; SetFormat(); } }
        public override int ChannelCount { get => base.ChannelCount; set { base.ChannelCount = value; SetFormat(); } }
        public override double SamplingFrequency { get => base.SamplingFrequency; set { base.SamplingFrequency = value; SetFormat(); } }

        void SetFormat()
        {
            ushort ch = (ushort)System.Math.Max(1, ChannelCount), align = (ushort)(ch * (quantization / 8));
            FWaveFmtEx.Format = new tWAVEFORMATEX
            {
                wFormatTag = 1, nChannels = ch, nSamplesPerSec = (uint)SamplingFrequency, wBitsPerSample = quantization,
                nBlockAlign = align, nAvgBytesPerSec = (uint)SamplingFrequency * align
            };
        }

        protected void FireOnStart(object Sender) => OnStart?.Invoke(Sender);
        protected void FireOnStop(object Sender) => OnStop?.Invoke(Sender);

        /// <summary>Allocates FNumBuffers wave headers, each with a data buffer of FBufferSize bytes.</summary>
        protected bool InitWaveHeaders()
        {
            FreeWaveHeaders();
            PWaveHeaders = new IntPtr[FNumBuffers];
            WaveBuffer = new IntPtr[FNumBuffers];
            for (int i = 0; i < FNumBuffers; i++)
            {
                WaveBuffer[i] = Marshal.AllocHGlobal(FBufferSize);
                PWaveHeaders[i] = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(wavehdr_tag)));
                Marshal.StructureToPtr(new wavehdr_tag { lpData = WaveBuffer[i], dwBufferLength = (uint)FBufferSize }, PWaveHeaders[i], false);
            }
            return true;
        }

        void FreeWaveHeaders()
        {
            foreach (var p in PWaveHeaders) Marshal.FreeHGlobal(p);
            foreach (var p in WaveBuffer) Marshal.FreeHGlobal(p);
            PWaveHeaders = WaveBuffer = new IntPtr[0];
        }

        /// <summary>Reads Frames frames of PCM from Buffer, starting at frame SrcFrame, into Dst from
        /// frame DstFrame (interleaved, integer sample units).</summary>
        protected void DecodeBuffer(IntPtr Buffer, TVec Dst, int SrcFrame, int DstFrame, int Frames)
        {
            int ch = FWaveFmtEx.Format.nChannels, size = FWaveFmtEx.Format.wBitsPerSample / 8;
            var bytes = new byte[Frames * ch * size];
            Marshal.Copy(Buffer + SrcFrame * ch * size, bytes, 0, bytes.Length);
            for (int k = 0; k < Frames * ch; k++)
            {
                int v = 0;
                for (int b = 0; b < size; b++) v |= bytes[k * size + b] << (8 * (b + 4 - size));
                Dst.Put(DstFrame * ch + k, new TCplx(size == 1 ? bytes[k] - 128 : v >> (8 * (4 - size)), 0));
            }
        }

        internal void DeviceDone() => BufferDone();

        protected abstract void BufferDone();
        protected abstract void DoOnPaused();
        public abstract string EditorClass();
        public abstract int ElapsedSamples();
        protected abstract void InternalMonitorData(TVec MData);
        public abstract bool Start();
        public abstract void StopAtOnce();
        public abstract void StopGracefully();

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                StopAtOnce();
                FWindow.Release();
                FreeWaveHeaders();
            }
            base.Dispose(disposing);
        }
    }
}
