/*
 * Plays audio through the Windows waveOut API by keeping a ring of FNumBuffers wave buffers queued
 * on an output device. Start may pull the input chain once to learn the channel count, buffer size
 * and sampling rate; Setup then opens the device, prepares every header and fills every buffer
 * through ReadBuffer, and StartIt queues them all. BufferDone counts a processed buffer, refills
 * the slot at BufIndex and requeues it, so BufIndex and the FilledBuffers, ProcessedBuffers and
 * QueuedBuffers counters are state shared by all these calls. Samples come from the Input chain,
 * which InternalUpdate writes into the buffer at GetPointer, or from the OnBufferFill handler.
 * InternalMonitorData reads back samples that are queued but not yet played.
 */
namespace Dew.Signal {
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Runtime.InteropServices;
    using Dew.Math;
    using Dew.Math.Units;

    [ToolboxBitmap(typeof(SignalOut), "TSignalOut.bmp")]
    [Designer("Dew.Signal.SignalOutEditor,Dew.Signal.Editors.dll")]
    [ToolboxItem(true)]
    [DesignerCategory("Component")]
    public class SignalOut : AudioSignal {
        // Fields
        internal bool FirstPull;
        internal TPipeState FirstPullResult;
        public IntPtr WaveHandle;
        internal TRounding FRounding = 0;
        internal double FScaleFactor = 1;
        /// <summary>
        /// Guards Setup against a second open and lets the stop methods do nothing when no device
        /// is open.
        /// </summary>
        internal bool WaveDeviceOpen;

        // Events
        public event BufferOutEvent OnBufferFill;

        // Methods
        public SignalOut() : this((Component)null) {
            this.Site = null;
        }

        public SignalOut(Component AOwner) : base(AOwner) {
        }

        public SignalOut(IContainer Container) : this() {
            Container.Add(this);
        }

        protected override void BufferDone() {
            int countToCompare = this.ProcessedBuffers + 1;
            this.ProcessedBuffers = countToCompare;
            // Queued is always derived as filled minus processed. FActive drops to false once
            // nothing is left queued, and the Active check below then closes the device.
            this.QueuedBuffers = this.FilledBuffers - this.ProcessedBuffers;
            this.FActive = this.QueuedBuffers > 0;
            try {
                if (this.ReadBuffer(this.BufIndex, this.FBufferSize)) {
                    this.QueueBuffer();
                }
            }
            catch {
                this.ContinueProcessing = false;
                this.CloseWaveDevice();
                this.FireOnStop(this);
            }
            if (!this.Active) {
                this.ContinueProcessing = false;
                this.CloseWaveDevice();
                this.FireOnStop(this);
            }
        }

        /// <summary>
        /// Unprepares every header from 0 to FNumBuffers-1 before closing the handle, then clears
        /// the open flag so Setup may run again.
        /// </summary>
        internal virtual void CloseWaveDevice() {
            this.FActive = false;
            this.FPaused = false;
            int num2 = this.FNumBuffers - 1;
            for (int i = 0; i <= num2; i++) {
                AudioSignalFunctions.waveOutUnprepareHeader(this.WaveHandle, this.PWaveHeaders[i], (uint)Marshal.SizeOf(typeof(wavehdr_tag)));
            }
            MMSystem.waveOutClose(this.WaveHandle);
            this.WaveDeviceOpen = false;
        }

        /// <summary>
        /// One pull may leave the input partially filled, so pulling repeats until the pipe reaches
        /// any state other than psPartial.
        /// </summary>
        internal TPipeState DoInputPull() {
            this.Input.Pull();
            while (this.Input.PipeState == TPipeState.psPartial) {
                this.Input.Pull();
            }
            return this.Input.PipeState;
        }

        /// <summary>
        /// Pauses or resumes the device to match FPaused, and only while playing; when stopped,
        /// StartIt applies the paused state on the next start.
        /// </summary>
        protected override void DoOnPaused() {
            if (this.Active) {
                if (this.FPaused) {
                    MMSystem.waveOutPause(this.WaveHandle);
                }
                else {
                    MMSystem.waveOutRestart(this.WaveHandle);
                }
            }
        }

        internal TPipeState DoPull() {
            while (this.PipeState == TPipeState.psPartial) {
                this.Pull();
            }
            return this.PipeState;
        }

        public override string EditorClass() {
            // Built from the runtime type's namespace, so a subclass in another namespace names a
            // dialog form in that namespace.
            return (base.GetType().Namespace + ".SignalOutDialogForm");
        }

        /// <summary>
        /// The device position is read in samples; any error from the query counts as zero.
        /// </summary>
        public override int ElapsedSamples() {
            int local1;
            if (this.Active) {
                mmtime_tag mmtime_tag2;
                mmtime_tag2 = new mmtime_tag();
                mmtime_tag2.wType = 2;
                if (MMSystem.waveOutGetPosition(this.WaveHandle, ref mmtime_tag2, (uint)Marshal.SizeOf(typeof(mmtime_tag))) != 0) {
                    local1 = 0;
                }
                else {
                    local1 = (int)mmtime_tag2.sample;
                }
            }
            else {
                local1 = 0;
            }
            // Adds the monitor lead, in milliseconds, converted to samples, for example 50 ms at
            // 44100 Hz adds 2205. It is skipped when the position is zero, and Max clamps a
            // negative total to zero.
            if (local1 != 0) {
                local1 += (int)(this.FMonitorAggressiveness * this.SamplingFrequency / 1000d);
            }
            return Math387.Max(local1, 0);
        }

        public double ElapsedTime() {
            double local1;
            if (this.Active) {
                mmtime_tag mmtime_tag2;
                mmtime_tag2 = new mmtime_tag();
                mmtime_tag2.wType = 2;
                if (MMSystem.waveOutGetPosition(this.WaveHandle, ref mmtime_tag2, (uint)Marshal.SizeOf(typeof(mmtime_tag))) != 0) {
                    local1 = 0;
                }
                else {
                    // Same position as ElapsedSamples but in seconds, with the monitor lead added
                    // directly in seconds.
                    local1 = (mmtime_tag2.sample / this.SamplingFrequency) + (this.FMonitorAggressiveness / 1000d);
                }
            }
            else {
                local1 = 0;
            }
            return Math387.Max(local1, 0.0);
        }

        protected override void InternalMonitorData(TVec MData) {
            // Reads back samples still waiting in the queue; with fewer than two queued buffers
            // MData is left untouched.
            if (this.QueuedBuffers >= 2) {
                int count;
                // num2 is the frames wanted, num3 the frames per buffer, and num4 the frames held
                // in all queued buffers but one.
                int num2 = MData.Length / this.ChannelCount;
                int num3 = this.BufferSize / (this.ChannelCount * (this.Quantization / 8));
                int num4 = (this.QueuedBuffers - 1) * num3;
                // Percentage overlap between this window and the last one. For example, 1024
                // frames requested while the position advanced 512 gives 50, and the update rate
                // becomes 44100 / 512, about 86 per second.
                this.FOverlapping = (float)((1.0 - (((double)(this.FElapsedSamples - this.fOldElapsedSamples)) / num2)) * 100.0);
                if (this.FOverlapping != 0) {
                    this.FMonitorFreq = (float)(((double)this.SamplingFrequency) / ((double)(this.FElapsedSamples - this.fOldElapsedSamples)));
                }
                // When the queue holds too few frames the rest of MData stays zero and only num4
                // frames are decoded.
                if (num4 < num2) {
                    MData.SetZero();
                    num2 = num4;
                }
                int num5 = this.BufIndex - 1;
                // Steps back from the last queued slot to the oldest queued one, wrapping. For
                // example, BufIndex 1, three queued, four buffers: 0 - 2 = -2, which becomes slot
                // 2.
                int num7 = num5 - (this.QueuedBuffers - 1);
                if (num7 < 0) {
                    num7 += this.FNumBuffers;
                }
                // Offset of the play position inside that oldest buffer. For example, with 1024
                // frames per buffer, offset 900 and 512 wanted, 124 frames come from this buffer
                // and 388 from the next.
                int num8 = this.FElapsedSamples % num3;
                if (num2 <= (num3 - num8)) {
                    this.DecodeBuffer(this.WaveBuffer[num7], MData, num8, 0, num2);
                    count = 0;
                }
                else {
                    this.DecodeBuffer(this.WaveBuffer[num7], MData, num8, 0, num3 - num8);
                    count = num2 - (num3 - num8);
                }
                // Continues through the following slots in ring order, each time writing at the
                // frame already filled in MData, until all num2 frames are decoded.
                while (count > 0) {
                    num7 += 1;
                    num7 %= this.FNumBuffers;
                    if (count >= num3) {
                        this.DecodeBuffer(this.WaveBuffer[num7], MData, 0, num2 - count, num3);
                        count -= num3;
                    }
                    else {
                        this.DecodeBuffer(this.WaveBuffer[num7], MData, 0, num2 - count, count);
                        count = 0;
                    }
                }
                // Undoes the scale factor applied when the samples were written, so monitored
                // values match the input's range.
                MData.Scale(1 / this.FScaleFactor);
                this.fOldElapsedSamples = this.FElapsedSamples;
            }
        }

        protected override TPipeState InternalUpdate() {
            TPipeState psDone = TPipeState.psDone;
            // GetAllowed and GetPointer are only set while ReadBuffer fills a slot, so an update
            // outside that window cannot write anywhere.
            if (!this.GetAllowed) {
                throw new Exception("Buffer not ready!");
            }
            // GetSize is in bytes, so it is divided by bytes per sample before being compared with
            // the input's sample count.
            if (this.Input.Length > (this.GetSize / (this.Quantization / 8))) {
                Math387.ERaise("BufferSize < Input.Length!");
            }
            if (this.Input.Length == 0) {
                return psDone;
            }
            // Input data is scaled in place for the integer write and scaled back afterwards, so
            // the input chain sees its own values unchanged.
            this.Input.Data.Scale(this.FScaleFactor);
            switch (this.Quantization) {
                case 8:
                    // Shifts samples by 128 to suit unsigned 8-bit output, then shifts them back
                    // after writing. A quantization other than 8, 16, 24 or 32 writes nothing.
                    this.Input.Data.Offset(128.0);
                    Dew.Math.Units.MtxVecUtils.WriteBinaryValues(
                        this.GetPointer, this.Input.Data.SData,
                        this.Input.Data.SDataIndex(0), TPrecision.prByte, this.Rounding, TEndianness.boLittleEndian, this.Input.Length);
                    this.Input.Data.Offset(-128.0);
                    break;

                case 0x10:
                    Dew.Math.Units.MtxVecUtils.WriteBinaryValues(
                        this.GetPointer, this.Input.Data.SData,
                        this.Input.Data.SDataIndex(0), TPrecision.prSmallInt, this.Rounding, TEndianness.boLittleEndian, this.Input.Length);
                    break;

                case 0x18:
                    Dew.Math.Units.MtxVecUtils.WriteBinaryValues(
                        this.GetPointer, this.Input.Data.SData,
                        this.Input.Data.SDataIndex(0), TPrecision.prInt24, this.Rounding, TEndianness.boLittleEndian, this.Input.Length);
                    break;

                case 0x20:
                    Dew.Math.Units.MtxVecUtils.WriteBinaryValues(
                        this.GetPointer, this.Input.Data.SData,
                        this.Input.Data.SDataIndex(0), TPrecision.prInteger, this.Rounding, TEndianness.boLittleEndian, this.Input.Length);
                    break;
            }
            this.Input.Data.Scale(((double)1) / this.FScaleFactor);
            return psDone;
        }

        internal bool QueueBuffer() {
            // Sets the header's flags field, which lies after two pointer-sized and two 32-bit
            // fields of the WAVEHDR layout, to a fixed value before the header is handed to the
            // device again.
            Marshal.WriteInt32(this.PWaveHeaders[this.BufIndex], 8 + (Marshal.SizeOf(typeof(IntPtr)) * 2), 2);
            int num2 = (int)AudioSignalFunctions.waveOutWrite(this.WaveHandle, this.PWaveHeaders[this.BufIndex], (uint)Marshal.SizeOf(typeof(wavehdr_tag)));
            // A write error first stops refilling and then raises the device's error text.
            if (num2 != 0) {
                this.StopGracefully();
                Math387.ERaise(AudioSignalFunctions.AWaveOutGetErrorText(num2));
            }
            // Advances the ring slot, wrapping to 0 after FNumBuffers-1.
            this.BufIndex = (this.BufIndex + 1) % this.FNumBuffers;
            return true;
        }

        /// <summary>
        /// Fills slot Idx with up to N bytes and returns whether it got data; it returns false at
        /// once after a stop has been requested.
        /// </summary>
        internal virtual bool ReadBuffer(int Idx, int N) {
            if (!this.ContinueProcessing) {
                return false;
            }
            bool local1 = false;
            if (this.AutoPull && (this.Input != null)) {
                this.GetAllowed = true;
                this.GetSize = N;
                this.GetPointer = this.WaveBuffer[Idx];
                if (this.FirstPull) {
                    if ((this.FirstPullResult == TPipeState.psReady) || (this.FirstPullResult == TPipeState.psDone)) {
                        this.Update();
                    }
                    // The first fill uses the data pulled in Start, running Update only if that
                    // pull ended ready or done.
                    local1 = (this.PipeState == TPipeState.psDone) || (this.PipeState == TPipeState.psReady);
                    this.FirstPull = false;
                }
                else {
                    this.Pull();
                    this.DoPull();
                    local1 = (this.PipeState == TPipeState.psDone) || (this.PipeState == TPipeState.psReady);
                }
                this.FActive = local1;
                // The header's length field, at the offset after the data pointer, is set to
                // frames times block size. For example, 1024 stereo 16-bit values give 512 frames
                // times 4, which is 2048 bytes.
                int num2 = this.Input.Length / this.FWaveFmtEx.Format.nChannels;
                this.GetAllowed = false;
                int num3 = this.FWaveFmtEx.Format.nChannels * (this.FWaveFmtEx.Format.wBitsPerSample / 8);
                Marshal.WriteInt32(this.PWaveHeaders[Idx], Marshal.SizeOf(typeof(IntPtr)), num2 * num3);
            }
            // If a handler is attached it runs after any input pull, so its result and length
            // replace those from the input.
            if (this.OnBufferFill != null) {
                this.GetAllowed = true;
                this.GetSize = N;
                this.GetPointer = this.WaveBuffer[Idx];
                // The handler gets the buffer's capacity in frames, for example 8192 bytes of
                // stereo 16-bit audio gives 2048, and may lower it to the count it wrote.
                int num4 = N / this.FWaveFmtEx.Format.nChannels / (this.FWaveFmtEx.Format.wBitsPerSample / 8);
                local1 = this.OnBufferFill(this, ref num4);
                this.GetAllowed = false;
                int num5 = this.FWaveFmtEx.Format.nChannels * (this.FWaveFmtEx.Format.wBitsPerSample / 8);
                Marshal.WriteInt32(this.PWaveHeaders[Idx], Marshal.SizeOf(typeof(IntPtr)), num4 * num5);
            }
            if (local1) {
                this.FilledBuffers++;
            }
            this.QueuedBuffers = this.FilledBuffers - this.ProcessedBuffers;
            return local1;
        }

        internal virtual bool Setup() {
            if (this.WaveDeviceOpen) {
                Math387.ERaise("Wave output device already open.");
            }
            this.BufIndex = 0;
            try {
                // The device is opened with the form window's handle, so device messages go to
                // that window.
                uint local1 = AudioSignalFunctions.waveOutOpen(ref this.WaveHandle, (uint)this.FWaveDevice, ref this.FWaveFmtEx, (uint)((int)this.FWindow.Handle), 0, 0x10002);
                if (local1 != 0) {
                    Math387.ERaise(AudioSignalFunctions.AWaveOutGetErrorText((int)local1));
                }
                this.WaveDeviceOpen = true;
                if (!this.InitWaveHeaders()) {
                    Math387.ERaise("Unable to init wave headers!");
                }
                int num4 = this.FNumBuffers - 1;
                for (int i = 0; i <= num4; i++) {
                    local1 = AudioSignalFunctions.waveOutPrepareHeader(this.WaveHandle, this.PWaveHeaders[i], (uint)Marshal.SizeOf(typeof(wavehdr_tag)));
                    if (local1 != 0) {
                        Math387.ERaise(AudioSignalFunctions.AWaveOutGetErrorText((int)local1));
                    }
                }
                this.QueuedBuffers = 0;
                this.ProcessedBuffers = 0;
                this.FilledBuffers = 0;
                this.ContinueProcessing = true;
                this.FActive = true;
                // Only the first buffer must get data; later slots are filled too, but their
                // results are not checked.
                if (!this.ReadBuffer(0, this.FBufferSize)) {
                    Math387.ERaise("Unable to obtain playback data!");
                }
                int num5 = this.FNumBuffers - 1;
                int j = 1;
                while (j <= num5) {
                    this.ReadBuffer(j, this.FBufferSize);
                    j++;
                }
                return true;
            }
            catch {
                this.CloseWaveDevice();
                throw;
            }
        }

        public override bool Start() {
            bool local2 = this.Active;
            // A second Start while playing does nothing and reports success.
            if (this.Active) {
                return true;
            }
            this.FOverlapping = 0;
            this.FElapsedSamples = 0;
            this.fOldElapsedSamples = 0;
            if ((this.Input != null) && this.AutoPull) {
                this.FirstPullResult = this.DoInputPull();
                this.ChannelCount = this.Input.ChannelCount;
                // The input's length in samples sets the buffer size in bytes, so one pull fills
                // exactly one wave buffer.
                this.BufferSize = this.Input.Length * (this.Quantization / 8);
                this.SamplingFrequency = this.Input.SamplingFrequency;
                this.FirstPull = true;
            }
            local2 = this.Setup();
            if (local2) {
                local2 = this.StartIt();
            }
            return local2;
        }

        internal bool StartIt() {
            this.FActive = true;
            // Pausing the device before anything is queued keeps the queued buffers silent until
            // playback is resumed.
            if (this.FPaused) {
                MMSystem.waveOutPause(this.WaveHandle);
            }
            if (!this.QueueBuffer()) {
                this.CloseWaveDevice();
                return false;
            }
            this.FireOnStart(this);
            // Buffer 0 is queued before OnStart fires; this loop queues the remaining
            // FNumBuffers-1 slots.
            int num2 = this.FNumBuffers - 2;
            for (int i = 0; i <= num2; i++) {
                this.QueueBuffer();
            }
            return true;
        }

        public override void StopAtOnce() {
            if (this.WaveDeviceOpen) {
                this.FActive = false;
                this.ContinueProcessing = false;
                // Resetting the device before closing makes it return all pending buffers, so the
                // headers can be unprepared.
                MMSystem.waveOutReset(this.WaveHandle);
                this.CloseWaveDevice();
            }
        }

        public override void StopGracefully() {
            if (this.WaveDeviceOpen) {
                // Only stops refilling. Queued buffers keep playing, and BufferDone closes the
                // device once it finds playback inactive.
                this.ContinueProcessing = false;
            }
        }

        // Properties
        [Browsable(true)]
        [DefaultValue(0x2000)]
        public int BufferSize {
            get {
                return base.BufferSize;
            }
            set {
                base.BufferSize = value;
            }
        }

        [Browsable(true)]
        public TSignal Input {
            get {
                return base.Input;
            }
            set {
                base.Input = value;
            }
        }

        /// <summary>
        /// Rounding mode passed to every integer conversion in InternalUpdate.
        /// </summary>
        [DefaultValue(0)]
        [Browsable(true)]
        public TRounding Rounding {
            get {
                return this.FRounding;
            }
            set {
                this.FRounding = value;
            }
        }

        /// <summary>
        /// Samples are multiplied by this before conversion to integers and divided by it when
        /// monitored; a value of zero would make the monitored data infinite or NaN.
        /// </summary>
        [Browsable(true)]
        public double ScaleFactor {
            get {
                return this.FScaleFactor;
            }
            set {
                this.FScaleFactor = value;
            }
        }

    }
}
