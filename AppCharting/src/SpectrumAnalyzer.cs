/*
 * Computes a decibel magnitude spectrum at evenly spaced frequencies by a direct DFT, with helpers
 * for windowing and buffering samples. Configure builds the frequency vectors and fills DftMatrix
 * with complex exponentials; ComputeSpectrum or ComputeSpectrumCopy then takes a row segment per
 * bin, dots it with the input and passes the complex results to ToDecibels. SpectrumBuffer and
 * ResultBuffer are static, so every instance shares them and Configure replaces them for all.
 * SlidingBuffer gathers pushed samples into a frame every HopLength pushes, OverlapProcessor
 * blends two consecutive frames, and WindowFunctions builds the weights and gains both use.
 */
using System;
using Dew.Math;
using Dew.Math.Units;



namespace App.Charting
{
   
	public class SpectrumAnalyzer
	{
       
		/// <summary>
		/// One row per frequency bin; the shown code writes its values only in Configure, so
		/// Configure must run before either spectrum method.
		/// </summary>
		public Matrix DftMatrix      = new Matrix(AppSettings.BinCount, MathConstants.MaxSamples*2);
        public Vector Frequencies   = new Vector(AppSettings.BinCount);
        public Vector TimeAxis   = new Vector(AppSettings.BinCount);

        public SpectrumAnalyzer()
		{
        }
               
        /// <summary>
        /// Static, so all analyzers share these two buffers; ComputeSpectrum writes SpectrumBuffer
        /// and ComputeSpectrumCopy writes ResultBuffer.
        /// </summary>
        public static  Vector SpectrumBuffer=new Vector( AppSettings.BinCount * 2);
        public static  Vector ResultBuffer=new Vector( AppSettings.BinCount * 2);

        /// <summary>
        /// Only sets the complex flags on the existing buffers and matrix; Configure sets the same
        /// flags on the objects it creates.
        /// </summary>
        public void EnableComplex()
		{
            SpectrumBuffer.Complex = true;
            ResultBuffer.Complex = true;
            DftMatrix.Complex = true;
        }

           
        /// <summary>
        /// Returns one decibel value per bin, each from the complex sum of input[k]·exp(-j·ω·k)
        /// over the input samples. The input length n must not exceed MaxSamples, because the row
        /// segment read from DftMatrix starts at column MaxSamples - n.
        /// </summary>
        public Vector ComputeSpectrum(Vector input, double gain)
        {
            
            int n = input.Length;

            Vector v=new Vector(); v.Copy(input);
             

            var txVector = new Vector(n);
            

            for ( var f = 0; f < AppSettings.BinCount; f++)
            {

                // Configure stores sample index i at column MaxSamples-1-i, so for n = 4 columns
                // 1496..1499 hold i = 3, 2, 1, 0; the Reverse below puts them in order 0, 1, 2, 3
                // to match the input samples.
                var r = (TVec)txVector.GetRow(DftMatrix, f, MathConstants.MaxSamples - n, n);

                txVector.Reverse();

                // The complex dot product of the exponential row with the samples gives the DFT
                // value for bin f.
                SpectrumBuffer.CValues[f] = MtxExpr.DotProdc(txVector, v, false);
                  
            }


            // SpectrumBuffer keeps the complex values until the next call, while the returned
            // vector holds only the decibel values.
            return ToDecibels( gain, SpectrumBuffer);

        }

        /// <summary>
        /// Same steps as ComputeSpectrum but stores into ResultBuffer, so its complex results do
        /// not overwrite SpectrumBuffer.
        /// </summary>
        public Vector ComputeSpectrumCopy(Vector input, double gain)
        {

            int n =  input.Length;

            Vector v=new Vector(); v.Copy( input);


            var txVector =(Vector) new Vector(n);


            for (var f = 0; f < AppSettings.BinCount; f++)
            {
                 
                var r = (TVec)txVector.GetRow(DftMatrix, f, MathConstants.MaxSamples-n, n);
                  
                txVector.Reverse();
                   
                ResultBuffer.CValues[f] = MtxExpr.DotProdc(txVector, v, false);
                  
            }


            return ToDecibels(gain, ResultBuffer); 

        }

        /// <summary>
        /// Converts magnitudes to 20·log10(|X|·gain); for example |X| = 0.5 with gain 2 gives
        /// 20·log10(1) = 0 dB.
        /// </summary>
        private Vector ToDecibels(double gain, Vector spectrum)
        {

            Vector tx = 20.0 * MtxExpr.Log10(MtxExpr.Abs(spectrum) * gain);

            Vector t=new Vector(tx.Length );
            
            // Only the first BinCount entries are copied; any further entries of t keep their
            // initial values.
            for (int i = 0; i < AppSettings.BinCount; i++)
            {
                var val = tx.Values[i] ;

                // A zero magnitude gives log10(0) = -infinity and becomes -205; +infinity becomes
                // 200 and NaN becomes -300, so every returned value is finite.
                if (double.IsNegativeInfinity(val)) val = -205;
                if (double.IsPositiveInfinity(val)) val = 200;
                if (double.IsNaN(val)) val = -300;

                t.Values[i] = val;
               
            }
            

            return t;

        }


        /// <summary>
        /// Rebuilds all buffers and the DFT table for BinCount bins starting at startFrequency;
        /// sampleRate is in the same units as the frequencies.
        /// </summary>
        public void Configure(
                                        double startFrequency,
                                              double stopFrequency, double sampleRate)
		{

            // Replacing the static buffers affects every SpectrumAnalyzer instance, not just this
            // one.
            SpectrumBuffer     = new Vector(AppSettings.BinCount * 2);
            ResultBuffer     = new Vector(AppSettings.BinCount * 2);
            DftMatrix     = new Matrix(AppSettings.BinCount, MathConstants.MaxSamples * 2);
            Frequencies     = new Vector(AppSettings.BinCount);
            TimeAxis     = new Vector(AppSettings.BinCount);


            DftMatrix.Complex = true;
            SpectrumBuffer.Complex = true;
            ResultBuffer.Complex = true;

            
            int i;
         
            // Step width per bin: start 0, stop 1000 and 100 bins give a step of 10, so the bins
            // are 0, 10, ..., 990 and stopFrequency itself is never reached.
            var f = (stopFrequency - startFrequency) / AppSettings.BinCount;

            TimeAxis =  startFrequency + MtxExpr.Ramp(AppSettings.BinCount, 0, 1) * f;


            var r = MathConstants.TwoPi / sampleRate;
            // Scaling by 2π/sampleRate turns each frequency into radians per sample, the ω used in
            // the exponentials.
            Frequencies = r * TimeAxis;

            // Only an exactly zero start moves the first bin to MinStep; any other start keeps its
            // computed value.
            if (startFrequency == 0)
            {
                TimeAxis.Values[0] = AppSettings.MinStep;
                // This value is TimeAxis*2*pi/sampleRate, on the same scale as the other
                // Frequencies entries.
                Frequencies.Values[0] = TimeAxis.Values[0] * r;
            }
            
            var b = new Vector(AppSettings.BinCount * 2); b.Complex = true;

            // For each sample index i, column MaxSamples-1-i gets exp(-j·ω·i) for every bin, which
            // stores later samples in earlier columns, the layout the spectrum methods undo with
            // Reverse.
            for ( i = 0; i < MathConstants.MaxSamples; i++)
            {

                b = MtxExpr.Expj(-Frequencies * i);
                DftMatrix.SetCol(b, 0, 0, MathConstants.MaxSamples - 1 - i, AppSettings.BinCount);

            }	
        }


        /// <summary>
        /// Keeps the latest Size complex samples and publishes a frame every HopLength pushes,
        /// windowed when a window type is set.
        /// </summary>
        public struct  SlidingBuffer
        {
            public int Size;
            public int HopLength;
            public string WindowType;
            public Vector Buffer;
            public Vector Output;
            public double Gain;
            public Vector Window;
            int sampleCount;
            public bool IsReady;



            public void Initialize(int n, string w, int m)
            {

                sampleCount = 0;
                IsReady = false;
                HopLength = m;
                Size = n;
                WindowType = w;
                Buffer = new Vector(2 * Size); 
                Buffer.Complex = true;
                Output = new Vector(2 * Size); 
                Output.Complex = true;

                 Window = new Vector(Size);

                 Gain = 1;

                // With no window type the Window vector is left unfilled and Gain stays 1; Push
                // then copies the buffer without applying a window.
                if (WindowType != null)   Window = WindowFunctions.CreateWindow(ref  Gain, Size, WindowType);

            }

                
            /// <summary>
            /// Appends a sample at index Size-1 after shifting the buffer by one place. IsReady is
            /// cleared at the start of each call, so callers must check it after every push; with
            /// HopLength 4 it is true after pushes 4, 8, 12 and so on.
            /// </summary>
            public void Push(TCplx x)
            {

                IsReady = false;
                var tx=Buffer.Shift(-1);
                Buffer.CValues[Size - 1] = x;

                     sampleCount++;

                
                // A HopLength of zero or less never equals the incremented counter, so no frame is
                // ever published.
                if (sampleCount == HopLength)
                {

                    if (WindowType != null)   Output = Window * Buffer; else Output.Copy(Buffer);
                  
                    IsReady = true;
                    sampleCount = 0;
                 
                }

            }


        }

        /// <summary>
        /// Combines the current frame with the previous one using a single window split into two
        /// halves of BinCount entries each.
        /// </summary>
        public struct OverlapProcessor
        {

            public int Size;
            public int BinCount;
            public string WindowType;
            double gain;
            Vector window;
             
            public Vector Previous, Current, Result;
           

            public void Initialize(int n, string w, int m)
            {
                BinCount = m;
                Size = n;
                WindowType = w;

                Previous = new Vector(2 * n);
                Previous.Complex = true; 
                Current = new Vector(2 * n);
                Current.Complex = true;

                Result = new Vector(m * 2);
                Result.Complex = true;

                window = new Vector(Size);

                gain = 1;

                // Without a window type the rectangular window is used, but its returned gain is
                // discarded, so gain stays 1.
                if (WindowType != null) window = WindowFunctions.CreateWindow(ref gain, Size, WindowType);
                else WindowFunctions.RectangularWindow(Size, ref window);

            }

            /// <summary>
            /// Moves Current into Previous before copying x into Current. On the first call,
            /// Previous therefore receives the contents Current had after Initialize.
            /// </summary>
            public void Process(TVec x)
            {

                Previous.Copy(Current);
                  
                Current.Copy(x);

        
                // Result[f] adds the current frame's first half weighted by window[f] to the
                // previous frame's second half weighted by window[f+BinCount]. For example, Size 8
                // and BinCount 4 give Result[0] = Current[0]·w[0] + Previous[4]·w[4], so
                // 2·BinCount must not exceed Size.
                for (var f = 0; f < BinCount; f++)
                    Result.CValues[f] = Current.CValues[f] * window.Values[f] 
                                                                   + Previous.CValues[f + BinCount] * 
                                                                   window.Values[f + BinCount];
               

            }


        }



        /// <summary>
        /// Each builder fills w with size weights and returns 2 divided by their sum, which callers
        /// use as an amplitude gain.
        /// </summary>
        public static class WindowFunctions
        {
            public static Vector CreateWindow(ref double gain, int size, string windowType)
			{

				var w = new Vector(size);

                // A null type or the first table name selects the rectangular window. If no name
                // matches, w keeps its initial values and gain is left unchanged.
                if (windowType == EncodedStringTable.ReadPrefixedString(19466) || windowType == null) gain = RectangularWindow(size, ref w);
				if (windowType == EncodedStringTable.ReadPrefixedString(19489)) gain    = BlackmanWindow(size, ref w);
				if (windowType == EncodedStringTable.ReadPrefixedString(19506)) gain    = BlackmanHarrisWindow(size, ref w);
				if (windowType == EncodedStringTable.ReadPrefixedString(19537)) gain    = FlatTopWindow(size, ref w);
				if (windowType == EncodedStringTable.ReadPrefixedString(19552)) gain    = SincWindow(size, ref w);
				if (windowType == EncodedStringTable.ReadPrefixedString(19567)) gain    = GaussianWindow(size, ref w);
				if (windowType == EncodedStringTable.ReadPrefixedString(19584)) gain    = HammingWindow(size, ref w);
				if (windowType == EncodedStringTable.ReadPrefixedString(19599)) gain    = HannWindow(size, ref w);

				return w;
			}

            public static double RectangularWindow(int size, ref Vector w)
            {

                for (int n = 0; n <= size - 1; n++) w.Values[n] = 1;

                // For size 8 the sum is 8, so the gain is 0.25.
                var wVal = 2 / w.Sum();
               

                return wVal;

            }

            public static double BlackmanWindow(int size, ref Vector w)
            {

                int k = 0;
                // A three-term cosine sum over n/(size-1); a size of 1 makes that ratio 0/0, which
                // gives NaN.
                for (int n = 0; n <= size - 1; n++) w.Values[k++] = 0.42 - 0.5  * System.Math.Cos(SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1)) + 0.08 * System.Math.Cos(2 * SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1));
                

                var wVal = 2 / w.Sum();


                return wVal;
            }

            public static double BlackmanHarrisWindow(int size, ref Vector w)
            {
                int k = 0;

                for (int n = 0; n <= size - 1; n++) w.Values[k++] = 0.35875 - 0.48829 * System.Math.Cos(SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1)) + 0.14128 * System.Math.Cos(2 * SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1)) - 0.01168 * System.Math.Cos(3 * SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1));
                

                var wVal = 2 / w.Sum();


                return wVal;
            }

            public static double FlatTopWindow(int size, ref Vector w)
            {
                int k = 0;

                for (int n = 0; n <= size - 1; n++) w.Values[k++] = 0.215579 - 0.41663 * System.Math.Cos(SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1)) + 0.2773 * System.Math.Cos(2 * SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1)) - 0.0836 * System.Math.Cos(3 * SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1)) + 0.00694 * System.Math.Cos(4 * SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1));
                

                var wVal = 2 / w.Sum();


                return wVal;
            }

            public static double SincWindow(int size, ref Vector w)
            {
                for (int n = 0; n <= size - 1; n++)
                {
                    var x = 2 * n / System.Convert.ToDouble(size - 1) - 1;
                    // x runs from -1 at n = 0 to +1 at n = size-1.
                    w.Values[n] = System.Math.Sin(MathConstants.Pi * x) / (MathConstants.Pi * x);
                }
                // For odd sizes the centre sample has x = 0, where sin(0)/0 is NaN; this line sets
                // that index to 1, the limit value.
                w.Values[(size - 1) / 2] = 1;

                var wVal = 2 / w.Sum();


                return wVal;
            }


            public static double GaussianWindow(int size, ref Vector w)
            {
                
                int k = 0;

                var x = (double)0.4;

                  
                for (int n = 0; n <= size - 1; n++)
                {
                    // wt is the distance from index (size-1)/2 in units of 0.4·(size-1)/2, so the
                    // weights fall off as exp(-wt²/2).
                    var wt = (n - (size - 1) / 2) / (x * (size - 1) / 2);
                    w.Values[k++] = System.Math.Exp(-0.5 * System.Math.Pow(wt, 2));

                }


                var wVal = 2 / w.Sum();

                return wVal;
            }


            public static double HammingWindow(int size, ref Vector w)
            {
                int k = 0;
                double x = size / 2;

                int n;

                if (System.Math.Floor(x) == size / 2)
                {

                    // The weights are 0.08 at both ends and rise to about 1 at the centre.
                    for ( n = 0; n <= size - 1; n++) w.Values[k++] = 0.54 - 0.46 * System.Math.Cos(SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1));

                }
                else
                {
                    var x1 = System.Convert.ToInt32(System.Math.Floor(x));
                    for ( n = -x1; n <= x1; n++) w.Values[k++] = 0.54 + 0.46 * System.Math.Cos(SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1));
                }

                var wVal = 2 / w.Sum();


                return wVal;
            }

            public static double HannWindow(int size, ref Vector w)
            {
                int k = 0;
                double x = size / 2;

                int n;

                if (System.Math.Floor(x) == size / 2)
                {

                    // The weights are 0 at both ends and rise to about 1 at the centre.
                    for ( n = 0; n <= size - 1; n++) w.Values[k++] = (1 - System.Math.Cos(SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1))) / 2;

                }
                else
                {
                    var x1 = System.Convert.ToInt32(System.Math.Floor(x));
                    for ( n = -x1; n <= x1; n++) w.Values[k++] = (1 + System.Math.Cos(SpectrumAnalyzer.MathConstants.TwoPi * n / (size - 1))) / 2;
                }

                var wVal = 2 / w.Sum();


                return wVal;
            }

		}


        /// <summary>
        /// Shared numeric constants; MaxSamples limits the input length accepted by the spectrum
        /// methods and sets how many DftMatrix columns Configure fills.
        /// </summary>
        public static class MathConstants
        {

            /// <summary>
            /// Each complex value is produced by casting a string read from the table to TCplx.
            /// </summary>
            public static TCplx LookupComplexOne = (TCplx)EncodedStringTable.ReadPrefixedString(19449);
            public static TCplx LookupComplexTwo = (TCplx)EncodedStringTable.ReadPrefixedString(19454);
            public static TCplx LookupComplexThree = (TCplx)EncodedStringTable.ReadPrefixedString(19463);

            public static double Pi = Math387.PI;
            public static double TwoPi = 2 * Math387.PI;
            public static double DegreesToRadians = Math387.PI / 180;
            public static double RadiansToDegrees = 180 / Math387.PI;
            public static double NotANumber = Math387.NAN;
            public static double Infinity = Math387.INF;
            /// <summary>
            /// This is the spacing between 1.0 and the next larger double, 2^-52.
            /// </summary>
            public static double MachineEpsilon = 2.220446049250313e-16;
            public static int MaxSamples = 1500;
        }
      
	}
}
