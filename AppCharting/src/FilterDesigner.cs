using System;
using System.Threading.Tasks;
using Dew.Math;
using Dew.Math.Units;
using Dew.Signal.Units;
using Dew.Signal;
namespace App.Charting
{
	public class FilterDesigner
	{
		/// <summary>
		/// Multiplier applied to NumPoly whenever the direct-form response is evaluated;
		/// DesignPolynomialFilter resets it from BaseGain, and mode 2 quantization folds it into
		/// NumPoly and sets it to 1.
		/// </summary>
		public static double Gain;
		/// <summary>
		/// Gain produced by the IIR design, or the first FIR tap, kept so Gain can be restored
		/// before each polynomial evaluation.
		/// </summary>
		public static double BaseGain;
		/// <summary>
		/// Magnitudes of the FIR numerator (NormA) and of Gain·NumPoly/DenPoly (NormB) at the
		/// BasisMatrix frequency, set during gain normalization; HasFiniteCoefficients also checks
		/// NormB.
		/// </summary>
		public static double NormA;
		public static double NormB;
		public static double MeanPhase;
		/// <summary>
		/// Each row is one FreqAxis bin. Once flagged complex, column c holds
		/// e^(−jω(FrameLength−1−c)), so the last column is 1, and the last n columns read in
		/// reverse give [1, e^(−jω), …, e^(−jω(n−1))]. A dot product with coefficients c0..c(n−1)
		/// then yields Σ c_k·e^(−jωk).
		/// </summary>
		public Matrix PhasorMatrix = new Matrix(AppSettings.SampleCount, FrameLength * 2);
		/// <summary>
		/// Same layout for the FreqStep grid built by BuildSampleGrid; PhasorSecondMatrix uses the
		/// negated grid PhaseAxis.
		/// </summary>
		public Matrix PhasorDerivMatrix = new Matrix(AppSettings.SampleCount, FrameLength * 2);
		public Matrix PhasorSecondMatrix = new Matrix(AppSettings.SampleCount, FrameLength * 2);
		/// <summary>
		/// Single-row phasor table for one frequency, written by SetPhaseShift and read by the gain
		/// evaluations used for normalization.
		/// </summary>
		public Matrix BasisMatrix = new Matrix(1, FrameLength * 2);
		public Matrix BasisMatrixT = new Matrix(FrameLength, AppSettings.SampleCount);
		/// <summary>
		/// Allocated with two real slots per bin so that, flagged complex, they hold SampleCount
		/// complex values. Response is evaluated on FreqAxis, ResponsePhase on FreqStep and
		/// ResponseGroup on PhaseAxis. The next three hold the added-root response on those same
		/// grids.
		/// </summary>
		public Vector Response = new Vector(AppSettings.SampleCount * 2);
		public Vector ResponsePhase = new Vector(AppSettings.SampleCount * 2);
		public Vector ResponseGroup = new Vector(AppSettings.SampleCount * 2);
		public Vector ResponseNorm = new Vector(AppSettings.SampleCount * 2);
		public Vector ResponseDerivA = new Vector(AppSettings.SampleCount * 2);
		public Vector ResponseDerivB = new Vector(AppSettings.SampleCount * 2);
		public Vector SpectrumWeights = new Vector(AppSettings.SampleCount * 2);
		/// <summary>
		/// Frequency grids: FreqAxis comes from SetFrequencyRange, while FreqStep and its negation
		/// PhaseAxis come from BuildSampleGrid.
		/// </summary>
		public Vector FreqAxis = new Vector(SampleCount);
		public Vector FreqStep = new Vector(SampleCount);
		public Vector PhaseAxis = new Vector(SampleCount);
		public Vector LogMagnitude = new Vector(SampleCount);
		/// <summary>
		/// GroupDelay receives the unwrapped phase of Response from ComputeUnwrappedPhase and is
		/// then converted to degrees; DeltaSpan is that phase divided by the FreqAxis angle.
		/// </summary>
		public Vector GroupDelay = new Vector(SampleCount);
		public Vector DeltaSpan = new Vector(SampleCount);
		/// <summary>
		/// Group delay in samples summed over all sections: SumRe on FreqAxis (the cosA tables),
		/// SumIm on FreqStep (the cosB tables), both clamped to [MinFrequency, MaxFrequency].
		/// </summary>
		public Vector SumRe = new Vector(SampleCount);
		public Vector SumIm = new Vector(SampleCount);
		/// <summary>
		/// Unwrapped holds the unwrapped phase sum of the sections; UnwrappedB holds it divided by
		/// the FreqStep angle, giving a phase delay in samples.
		/// </summary>
		public Vector Unwrapped = new Vector(SampleCount);
		public Vector UnwrappedB = new Vector(SampleCount);
		/// <summary>
		/// Anchor frequencies for the unwrapped phase: PhaseLow on FreqStep when it is not
		/// negative, otherwise PhaseHigh on PhaseAxis. BuildSampleGrid inserts them into those
		/// grids so an exact match exists.
		/// </summary>
		public double PhaseLow = 0.0;
		public double PhaseHigh = 0.0;
		/// <summary>
		/// Per-bin phase summed over all sections and the added roots, on FreqStep (PhaseAccum) and
		/// on PhaseAxis (PhaseAccumB).
		/// </summary>
		public Vector PhaseAccum = new Vector(SampleCount);
		public Vector PhaseAccumB = new Vector(SampleCount);
		/// <summary>
		/// WarpedFreq is the per-sample angle of each FreqAxis bin used to build PhasorMatrix;
		/// AngleStep and AngleStepB are the same angles for FreqStep and PhaseAxis.
		/// </summary>
		public Vector WarpedFreq = new Vector(SampleCount);
		public Vector AngleStep = new Vector(SampleCount);
		public Vector AngleStepB = new Vector(SampleCount);
		public Vector PhaseRatio = new Vector(SampleCount);
		/// <summary>
		/// Phase at the anchor frequency, used as the start value when the phase of Response is
		/// unwrapped.
		/// </summary>
		public double PhaseSelected = 0.0;
		private Vector firTaps = new Vector(0);
		/// <summary>
		/// These hold roots, not coefficients: zeros and poles from the IIR design, or zeros of the
		/// FIR taps. NumPoly and DenPoly hold the expanded coefficients.
		/// </summary>
		public Vector NumeratorPoly = new Vector(0);
		public Vector DenominatorPoly = new Vector(0);
		/// <summary>
		/// Extra zeros and poles stored as complex values; only the first AddedZeroCount and
		/// AddedPoleCount entries are read.
		/// </summary>
		public Vector Numerator = new Vector(50);
		public Vector Denominator = new Vector(50);
		/// <summary>
		/// Rotation is the classification target for the added roots; row 0 of Residues holds each
		/// section's response at the BasisMatrix frequency.
		/// </summary>
		public TMtx Rotation = (TMtx)new Matrix();
		public TMtx Residues = (TMtx)new Matrix();
		/// <summary>
		/// Per-bin response of every section, one column per section, on FreqAxis (ResidueMatrix),
		/// FreqStep (B) and PhaseAxis (C).
		/// </summary>
		public TMtx ResidueMatrix = (TMtx)new Matrix();
		public TMtx ResidueMatrixB = (TMtx)new Matrix();
		public TMtx ResidueMatrixC = (TMtx)new Matrix();
		/// <summary>
		/// Complex constants read from the string table. OneC also marks roots already used,
		/// EpsilonC is added to fixed section coefficients, HalfC is the default partner root and
		/// responseSeed is the start value of the response products.
		/// </summary>
		public TCplx EpsilonC = (TCplx)EncodedStringTable.ReadPrefixedString(19449);
		public TCplx HalfC = (TCplx)EncodedStringTable.ReadPrefixedString(19454);
		public TCplx OneC = (TCplx)EncodedStringTable.ReadPrefixedString(38634);
		private TCplx responseSeed = (TCplx)EncodedStringTable.ReadPrefixedString(38651);
		public double Pi = Math387.PI;
		public double DegreesPerRadian = 180.0 / Math387.PI;
		public double TwoPi = 2.0 * Math387.PI;
		/// <summary>
		/// Imaginary parts smaller than this count as zero when ClassifyRoots separates real roots
		/// from complex ones.
		/// </summary>
		public double Tolerance = 2.220446049250313E-14;
		/// <summary>
		/// 170 degrees in radians; a start-phase gap at least this large is corrected in whole
		/// multiples of π.
		/// </summary>
		public double MaxPhaseSpan = Math387.PI * 170.0 / 180.0;
		public double SampleRate = 0.0;
		private Vector cosA = new Vector(SampleCount);
		private Vector cos2A = new Vector(SampleCount);
		private Vector sinA = new Vector(SampleCount);
		private Vector sin2A = new Vector(SampleCount);
		private Vector cosB = new Vector(SampleCount);
		private Vector cos2B = new Vector(SampleCount);
		private Vector sinB = new Vector(SampleCount);
		private Vector sin2B = new Vector(SampleCount);
		public static string DisplayName = EncodedStringTable.ReadPrefixedString(38660);
		/// <summary>
		/// Number of phasor columns per row, so it bounds the length of any polynomial that can be
		/// evaluated.
		/// </summary>
		public static int FrameLength = 1000;
		public static int SampleCount = AppSettings.SampleCount;
		public static Vector NumPoly = new Vector(0);
		public static Vector DenPoly = new Vector(0);
		public static Vector NumPolyB = new Vector(0);
		public static Vector DenPolyB = new Vector(0);
		public static Vector Zeros;
		public static Vector Poles;
		public static double NumGain = 1.0;
		public static int FilterOrder = 0;
		public static int SectionTotal = 0;
		public static int HalfOrder = 0;
		/// <summary>
		/// Per-section scale factors and fixed-point norm estimates; SectionTotal must not exceed
		/// their length.
		/// </summary>
		public static Vector SectionWeights = new Vector(AppSettings.InitialBufferSize);
		public static Vector SectionGains = new Vector(AppSettings.InitialBufferSize);
		/// <summary>
		/// One row per second-order section. Columns 0–2 hold the numerator b0..b2 and columns 3–5
		/// the denominator a0..a2, as coefficients of 1, z⁻¹ and z⁻². SosMatrixB holds the
		/// added-root sections and SosMatrixC the fixed-point scaled copy.
		/// </summary>
		public static TMtx SosMatrix = (TMtx)new Matrix();
		public static TMtx SosMatrixB = (TMtx)new Matrix();
		public static TMtx SosMatrixC = (TMtx)new Matrix();
		/// <summary>
		/// Root classification target: column 0 holds real roots and column 1 conjugate pairs, with
		/// their counts in row 0.
		/// </summary>
		public static TMtx BlockMatrix = (TMtx)new Matrix();
		/// <summary>
		/// Must run before any method writes CValues into these buffers, because it sets the
		/// complex flags and sizes the section and residue matrices to InitialBufferSize rows or
		/// columns.
		/// </summary>
		public void InitializeBuffers()
		{
			Response.Complex = true;
			ResponsePhase.Complex = true;
			ResponseGroup.Complex = true;
			ResponseNorm.Complex = true;
			ResponseDerivA.Complex = true;
			ResponseDerivB.Complex = true;
			Numerator.Complex = true;
			Denominator.Complex = true;
			SpectrumWeights.Complex = true;
			SosMatrix.Size(AppSettings.InitialBufferSize, 6, true);
			SosMatrixC.Size(AppSettings.InitialBufferSize, 6, true);
			SosMatrixB.Size(AppSettings.InitialBufferSize, 6, true);
			BlockMatrix.Size(AppSettings.InitialBufferSize, 2, true);
			Rotation.Size(AppSettings.InitialBufferSize, 2, true);
			Residues.Size(2, AppSettings.InitialBufferSize, true);
			ResidueMatrix.Size(AppSettings.SampleCount * 2, AppSettings.InitialBufferSize, true);
			ResidueMatrixB.Size(AppSettings.SampleCount * 2, AppSettings.InitialBufferSize, true);
			ResidueMatrixC.Size(AppSettings.SampleCount * 2, AppSettings.InitialBufferSize, true);
			PhasorMatrix.Complex = true;
			PhasorDerivMatrix.Complex = true;
			PhasorSecondMatrix.Complex = true;
			BasisMatrix.Complex = true;
		}
		/// <summary>
		/// For real input, returns a new complex copy with zero imaginary parts. Input that is
		/// already complex is returned as the same instance, so callers must not assume a copy.
		/// </summary>
		public Vector ToComplex(Vector source)
		{
			if (!source.Complex)
			{
				int length = source.Length;
				Vector result = new Vector(length * 2);
				result.Complex = true;
				for (int i = 0; i < length; i++)
				{
					result.CValues[i] = Math387.Cplx(source.Values[i], 0.0);
				}
				return result;
			}
			return source;
		}
		/// <summary>
		/// Orders conjugate pairs by ascending real part and changes the input. Each pass takes the
		/// remaining root with the smallest real part, then the first root within Epsilon of its
		/// conjugate, and overwrites both with OneC. For [0.3+0.4i, 0.3−0.4i, −0.2+0.1i, −0.2−0.1i]
		/// the output starts with the −0.2 pair.
		/// </summary>
		public Vector ExtractUniqueRoots(Vector roots)
		{
			int length = roots.Length;
			Vector result = new Vector(2 * length);
			result.Complex = true;
			int pairIndex = 0;
			int target = 0;
			Vector realParts = new Vector(length);
			for (int i = 0; i < length; i++)
			{
				realParts.Values[i] = roots.CValues[i].Re;
			}
			// Makes length/2 passes, one per pair; if no conjugate is found, the second slot of
			// that pair stays zero.
			while (pairIndex < length / 2)
			{
				int minIndex;
				double minValue;
				realParts.Min(out minValue, out minIndex, 0, length);
				result.CValues[target] = roots.CValues[minIndex];
				roots.CValues[minIndex] = this.OneC;
				realParts.Values[minIndex] = this.OneC.Re;
				for (int j = 0; j < length; j++)
				{
					if (Math387.CAbs(Math387.Conj(result.CValues[target]) - roots.CValues[j]) < AppSettings.Epsilon)
					{
						result.CValues[target + 1] = roots.CValues[j];
						roots.CValues[j] = this.OneC;
						realParts.Values[j] = this.OneC.Re;
						break;
					}
				}
				pairIndex++;
				target += 2;
			}
			return result;
		}
		/// <summary>
		/// Replaces roots in place with its real roots followed by its conjugate pairs, using the
		/// static BlockMatrix as scratch. Reading starts at row 1 because row 0 holds the counts.
		/// </summary>
		public void ConcatPhasorColumns(ref Vector roots)
		{
			this.ClassifyRoots(roots, ref BlockMatrix);
			Vector realRoots = default(Vector);
			Vector pairedRoots = default(Vector);
			realRoots.GetCol(BlockMatrix, 1, 0, Convert.ToInt16(BlockMatrix.CValues[0, 0]));
			pairedRoots.GetCol(BlockMatrix, 1, 1, Convert.ToInt16(BlockMatrix.CValues[0, 1]));
			roots.Concat(new TVec[]
			{
				realRoots,
				pairedRoots
			});
		}
		/// <summary>
		/// Same reordering as ConcatPhasorColumns, but done through the instance matrix Rotation,
		/// so the shared BlockMatrix is left untouched.
		/// </summary>
		public void ConcatResidueColumns(ref Vector roots)
		{
			this.ClassifyRoots(roots, ref this.Rotation);
			Vector realRoots = default(Vector);
			Vector pairedRoots = default(Vector);
			realRoots.GetCol(this.Rotation, 1, 0, Convert.ToInt16(this.Rotation.CValues[0, 0]));
			pairedRoots.GetCol(this.Rotation, 1, 1, Convert.ToInt16(this.Rotation.CValues[0, 1]));
			roots.Concat(new TVec[]
			{
				realRoots,
				pairedRoots
			});
		}
		/// <summary>
		/// Fills column 0 of target with single roots and column 1 with conjugate pairs, and puts
		/// each count in row 0 as a real value. A root is real when |Im| &lt; Tolerance; a complex
		/// root with no conjugate within Epsilon goes with the single roots. Example: [0.5,
		/// 0.3+0.4i, 0.3−0.4i] gives counts 1 and 2.
		/// </summary>
		public void ClassifyRoots(Vector roots, ref TMtx target)
		{
			roots = this.ToComplex(roots);
			int count = roots.Length;
			Vector work = new Vector(count * 2);
			work.Complex = true;
			work.Copy(roots, 0, 0, count);
			// An empty root list is treated as one root equal to OneC, so row 0 always reports at
			// least one root.
			if (count == 0)
			{
				work.Length = 1;
				work.Complex = true;
				work.CValues[0] = this.OneC;
				count = 1;
			}
			// Sentinel from the string table, written over roots already classified.
			TCplx marker = (TCplx)EncodedStringTable.ReadPrefixedString(38621);
			int singleCount = -1;
			Vector singleRoots = new Vector(2 * count);
			singleRoots.Complex = true;
			Vector pairedRoots = new Vector(2 * count);
			pairedRoots.Complex = true;
			int pairedCount = 0;
			// The first pass takes out the real roots, so the pairing pass only sees complex ones.
			for (int i = 0; i < count; i++)
			{
				if (Math.Abs(work.CValues[i].Im) < this.Tolerance)
				{
					singleRoots.CValues[++singleCount] = work.CValues[i];
					work.CValues[i] = marker;
				}
			}
			for (int i = 0; i < count; i++)
			{
				if (work.CValues[i] != marker)
				{
					bool paired = false;
					// Searches forward for a partner within Epsilon of the conjugate; both are
					// then stored together and marked.
					for (int j = i; j < count; j++)
					{
						if (Math387.CAbs(work.CValues[j] - Math387.Conj(work.CValues[i])) < AppSettings.Epsilon && j != i)
						{
							pairedRoots.CValues[pairedCount] = work.CValues[i];
							pairedRoots.CValues[pairedCount + 1] = work.CValues[j];
							work.CValues[i] = marker;
							work.CValues[j] = marker;
							pairedCount += 2;
							paired = true;
							break;
						}
					}
					if (!paired)
					{
						singleRoots.CValues[++singleCount] = work.CValues[i];
					}
				}
			}
			// Single roots are written from row 1 on, in the order given by sortIndex from an
			// ascending sort.
			TVecInt sortIndex = new TVecInt();
			singleRoots.SortAscend(0, singleCount + 1, sortIndex);
			target.CValues[0, 0] = Math387.Cplx((double)(singleCount + 1), 0.0);
			for (int k = 1; k < singleCount + 2; k++)
			{
				target.CValues[k, 0] = singleRoots.CValues[Convert.ToInt16(sortIndex.IValues[k - 1])];
			}
			// Pairs go through ExtractUniqueRoots, so they come out by ascending real part.
			Vector pairs = new Vector(pairedCount * 2);
			pairs.Complex = true;
			pairs.Copy(pairedRoots, 0, 0, pairedCount);
			pairedRoots = this.ExtractUniqueRoots(pairs);
			target.CValues[0, 1] = Math387.Cplx((double)pairedCount, 0.0);
			for (int k = 1; k < pairedCount + 1; k++)
			{
				target.CValues[k, 1] = pairedRoots.CValues[k - 1];
			}
		}
		/// <summary>
		/// Returns the index of the smallest distance in [start, start+count). It returns start−1
		/// when every distance in the range equals the first one within Tolerance and every root
		/// there is already marked with OneC, which means no usable zero remains.
		/// </summary>
		private int FindNearestIndex(Vector distances, Vector roots, ref double minValue, int start, int count)
		{
			int result = start - 1;
			distances.Min(out minValue, out result, start, count);
			int matches = 0;
			for (int i = start; i < count + start; i++)
			{
				if (Math.Abs(distances.Values[i] - distances.Values[start]) < this.Tolerance && roots.CValues[i] == this.OneC)
				{
					matches++;
				}
			}
			if (matches == count)
			{
				result = start - 1;
			}
			return result;
		}
		/// <summary>
		/// Builds monic quadratic sections from the extra zeros (Numerator, AddedZeroCount of them) and
		/// poles (Denominator, AddedPoleCount of them). Each row is [1, -(a+b), a·b] for its pair of
		/// roots.
		/// </summary>
		public void BuildTransformMatrix()
		{
			// Order is the larger of the two counts, rounded up to even so every root has a
			// partner. For example, 3 poles and 2 zeros give order 4 and HalfOrder 2, with the
			// missing roots left at zero.
			int order = AppSettings.AddedPoleCount;
			if (order < AppSettings.AddedZeroCount)
			{
				order = AppSettings.AddedZeroCount;
			}
			if (order % 2 != 0)
			{
				order++;
			}
			// Zero-padded to order entries before reordering, so padding roots are classified as
			// real roots at the origin.
			Vector poles = new Vector(order * 2);
			poles.Complex = true;
			poles.Copy(this.Denominator, 0, 0, AppSettings.AddedPoleCount);
			this.ConcatResidueColumns(ref poles);
			Vector zeros = new Vector(order * 2);
			zeros.Complex = true;
			zeros.Copy(this.Numerator, 0, 0, AppSettings.AddedZeroCount);
			this.ConcatResidueColumns(ref zeros);
			HalfOrder = Convert.ToInt16(order / 2);
			for (int i = 0; i < HalfOrder; i++)
			{
				// Leading coefficients are 1 plus EpsilonC rather than exactly 1, matching the
				// fixed coefficients built in BuildSecondOrderSections.
				SosMatrixB.CValues[i, 0] = 1.0 + this.EpsilonC;
				SosMatrixB.CValues[i, 1] = -(zeros.CValues[2 * i] + zeros.CValues[2 * i + 1]);
				SosMatrixB.CValues[i, 2] = zeros.CValues[2 * i] * zeros.CValues[2 * i + 1];
				SosMatrixB.CValues[i, 3] = 1.0 + this.EpsilonC;
				SosMatrixB.CValues[i, 4] = -(poles.CValues[2 * i] + poles.CValues[2 * i + 1]);
				SosMatrixB.CValues[i, 5] = poles.CValues[2 * i] * poles.CValues[2 * i + 1];
			}
		}
		/// <summary>
		/// Pairs every pole with its nearest zero and writes the result into SosMatrix, filling
		/// rows from the last section backward, then optionally computes the chart data. Zeros are
		/// arranged in orderedZeros so that slot k belongs to pole k of the list [real poles,
		/// complex poles].
		/// </summary>
		public void BuildSecondOrderSections(bool useReference, bool computeMeasures)
		{
			// Poles are classified first and copied out of BlockMatrix before the zeros are
			// classified into the same matrix below.
			this.ClassifyRoots(this.DenominatorPoly, ref BlockMatrix);
			TVecInt sortIndex = new TVecInt();
			Vector complexPoles = default(Vector);
			Vector realPoles = default(Vector);
			int complexPoleCount = Convert.ToInt16(BlockMatrix.CValues[0, 1]);
			realPoles.GetCol(BlockMatrix, 0);
			if (complexPoleCount > 0)
			{
				complexPoles.GetCol(BlockMatrix, 1);
				for (int i = 1; i < complexPoleCount + 1; i++)
				{
					// Replaces each complex pole p by its distance to the unit-circle point at the
					// same angle, 1 − |p| for a pole inside the circle (0.9∠θ gives 0.1), to use
					// as the sort key.
					complexPoles.CValues[i] = Math387.Cplx(Math387.CAbs(complexPoles.CValues[i] - Math387.Expj(Math387.CartToPolar(complexPoles.CValues[i]).Im)), 0.0);
				}
				// The poles are then reloaded and written back into BlockMatrix in the order given
				// by sortIndex from a descending sort of those distances.
				complexPoles.SortDescend(1, Convert.ToInt16(complexPoles.CValues[0].Re), sortIndex);
				complexPoles.GetCol(BlockMatrix, 1);
				for (int i = 1; i < complexPoleCount + 1; i++)
				{
					BlockMatrix.CValues[i, 1] = complexPoles.CValues[Convert.ToInt16(sortIndex.IValues[i - 1])];
				}
				complexPoles.GetCol(BlockMatrix, 1);
			}
			this.ClassifyRoots(this.NumeratorPoly, ref BlockMatrix);
			Vector complexZeros = default(Vector);
			Vector realZeros = default(Vector);
			realZeros.GetCol(BlockMatrix, 0);
			complexZeros.GetCol(BlockMatrix, 1);
			int complexZeroCount = Convert.ToInt16(complexZeros.CValues[0].Re);
			int realZeroCount = Convert.ToInt16(realZeros.CValues[0].Re);
			int pairedPoleCount = 0;
			if (complexPoles.Length > 0)
			{
				pairedPoleCount = Convert.ToInt16(complexPoles.CValues[0].Re);
			}
			int realPoleCount = Convert.ToInt16(realPoles.CValues[0].Re);
			// One zero slot per pole; a slot holding OneC (a zero already used) is turned into
			// delay terms when the sections are built.
			int total = pairedPoleCount + realPoleCount;
			int slotCount = total;
			Vector orderedZeros = new Vector(2 * slotCount);
			orderedZeros.Complex = true;
			int placed = 0;
			int realIndex = 0;
			// Complex poles are matched two at a time; with none, the step is one.
			int step = 2;
			if (pairedPoleCount == 0)
			{
				step = 1;
			}
			int realPlaced = 0;
			int index;
			double minValue = 0.0;
			Vector distance = default(Vector);
			double iterations;
			// The iteration count is complexZeroCount/step + 1, or one fewer when complex poles
			// outnumber complex zeros. With 4 complex zeros and 4 complex poles there are 3
			// iterations: two match pole pairs and the third tries a real pole.
			if (complexZeroCount != 0)
			{
				iterations = complexZeroCount / step + 1;
				if (pairedPoleCount > complexZeroCount)
				{
					iterations = complexZeroCount / step;
				}
			}
			else
			{
				iterations = 0.0;
			}
			// Complex-pole slots are filled first, from the end, each pole of a pair taking the
			// nearest unused complex zero. After that, complex zeros are matched to real poles.
			for (int p = 0; p < iterations; p++)
			{
				if (placed < pairedPoleCount)
				{
					distance = complexZeros - complexPoles.CValues[pairedPoleCount - placed];
					distance.Abs();
					distance.Min(out minValue, out index, 1, complexZeroCount);
					orderedZeros.CValues[slotCount - 1 - placed] = complexZeros.CValues[index];
					complexZeros.CValues[index] = this.OneC;
					distance = complexZeros - complexPoles.CValues[pairedPoleCount - placed - 1];
					distance.Abs();
					distance.Min(out minValue, out index, 1, complexZeroCount);
					orderedZeros.CValues[slotCount - placed - 2] = complexZeros.CValues[index];
					complexZeros.CValues[index] = this.OneC;
					placed += 2;
				}
				else if (realPlaced < realPoleCount)
				{
					// FindNearestIndex returns 0 when no usable zero remains, and then nothing is
					// placed for this real pole.
					distance = complexZeros - realPoles.Values[realIndex + 1];
					distance.Abs();
					index = this.FindNearestIndex(distance, complexZeros, ref minValue, 1, complexZeroCount);
					if (index > 0)
					{
						// When the bin before the minimum holds the same distance, the earlier
						// index is taken.
						if (index - 1 > 0)
						{
							if (distance.Values[index - 1] == minValue)
							{
								index--;
							}
						}
						orderedZeros.CValues[slotCount - placed - 1] = complexZeros.CValues[index];
						complexZeros.CValues[index] = this.OneC;
						placed++;
						realIndex++;
						realPlaced++;
					}
				}
			}
			// Complex-pole slots that are still empty take the nearest real zeros.
			if (placed < pairedPoleCount)
			{
				for (int p = 0; p < realZeroCount; p++)
				{
					distance = realZeros - complexPoles.CValues[pairedPoleCount - placed];
					distance.Abs();
					distance.Min(out minValue, out index, 1, realZeroCount);
					orderedZeros.CValues[slotCount - 1 - placed] = realZeros.CValues[index];
					realZeros.CValues[index] = this.OneC;
					placed++;
					if (placed > pairedPoleCount)
					{
						break;
					}
				}
			}
			// Remaining real poles, from the first one not yet matched, take the nearest real
			// zeros; the index guard keeps writes inside orderedZeros.
			if (placed < slotCount)
			{
				for (int p = realPlaced; p < realPoleCount; p++)
				{
					distance = realZeros - realPoles.CValues[p + 1];
					distance.Abs();
					distance.Min(out minValue, out index, 1, realZeroCount);
					if (slotCount - 1 - placed >= 0)
					{
						orderedZeros.CValues[slotCount - 1 - placed] = realZeros.CValues[index];
					}
					realZeros.CValues[index] = this.OneC;
					placed++;
					if (placed > slotCount)
					{
						placed--;
						break;
					}
				}
			}
			// poles becomes the real poles followed by the complex poles, matching the slot order
			// of orderedZeros; when only one kind exists, that single copy is used.
			Vector poles = default(Vector);
			Vector realPart = new Vector(2 * realPoleCount);
			Vector complexPart = new Vector(2 * pairedPoleCount);
			if (realPoleCount > 0)
			{
				realPart.Complex = true;
				realPart.Copy(realPoles, 1, 0, realPoleCount);
				poles.Copy(realPart);
			}
			if (pairedPoleCount > 0)
			{
				complexPart.Complex = true;
				complexPart.Copy(complexPoles, 1, 0, pairedPoleCount);
				poles.Copy(complexPart);
			}
			if (realPoleCount > 0 && pairedPoleCount > 0)
			{
				poles.Copy(realPart, complexPart);
			}
			int position = total - 1;
			// Two poles per section, rounded up. For 5 poles there are 3 sections: rows 2 and 1
			// take poles 4,3 and 2,1, and row 0 takes the single pole 0 as a first-order section.
			SectionTotal = Convert.ToInt16(Math.Ceiling((double)total / 2.0));
			bool continueLoop = true;
			int row = SectionTotal - 1;
			Vector section = new Vector(6);
			section.Complex = true;
			if (row != -1)
			{
				// Any exception while rows are filled is caught, and computeMeasures still runs
				// with the rows written so far.
				try
				{
					while (position > -1 && continueLoop)
					{
						if (position > 0)
						{
							// Both zero slots are usable, so the numerator is a full quadratic
							// from the two zeros.
							if (orderedZeros.CValues[position - 1] != this.OneC)
							{
								section = this.BuildQuadraticSection(orderedZeros.CValues[position], orderedZeros.CValues[position - 1]);
								SosMatrix.SetRow(section, 0, row, 0, 3);
							}
							else if (orderedZeros.CValues[position] != this.OneC)
							{
								// One zero only: coefficients [ε, 1+ε, −z], which is z⁻¹(1 −
								// z·z⁻¹) apart from the EpsilonC terms, keeping the numerator the
								// same degree as the pole pair.
								section.CValues[0] = this.EpsilonC;
								section.CValues[1] = 1.0 + this.EpsilonC;
								section.CValues[2] = -orderedZeros.CValues[position];
								SosMatrix.SetRow(section, 0, row, 0, 3);
							}
							else
							{
								// No zero: the numerator is z⁻² apart from the EpsilonC terms, a
								// two-sample delay.
								section.CValues[0] = this.EpsilonC;
								section.CValues[1] = this.EpsilonC;
								section.CValues[2] = 1.0 + this.EpsilonC;
								SosMatrix.SetRow(section, 0, row, 0, 3);
							}
							section = this.BuildQuadraticSection(poles.CValues[position], poles.CValues[position - 1]);
							SosMatrix.SetRow(section, 0, row, 3, 3);
							position -= 2;
							row--;
						}
						// Reached in the same pass when an odd pole count leaves position 0; this
						// row is first order.
						if (position == 0)
						{
							// First-order numerator 1 − z·z⁻¹, or z⁻¹ when no zero is left, over
							// the denominator 1 − p·z⁻¹, all apart from EpsilonC.
							if (orderedZeros.CValues[position] != this.OneC)
							{
								section.CValues[0] = 1.0 + this.EpsilonC;
								section.CValues[1] = -orderedZeros.CValues[position];
								section.CValues[2] = this.EpsilonC;
								SosMatrix.SetRow(section, 0, row, 0, 3);
							}
							else
							{
								section.CValues[0] = this.EpsilonC;
								section.CValues[1] = 1.0 + this.EpsilonC;
								section.CValues[2] = this.EpsilonC;
								SosMatrix.SetRow(section, 0, row, 0, 3);
							}
							section.CValues[0] = 1.0 + this.EpsilonC;
							section.CValues[1] = -poles.CValues[position];
							section.CValues[2] = this.EpsilonC;
							SosMatrix.SetRow(section, 0, row, 3, 3);
							continueLoop = false;
						}
					}
				}
				catch
				{
				}
				if (computeMeasures)
				{
					this.ComputeSpectralMeasures(true, useReference);
				}
			}
		}
		/// <summary>
		/// Evaluates every section of SosMatrix on the three grids, sets the section weights,
		/// multiplies the sections into Response and ResponsePhase, optionally normalizes the gain,
		/// and derives log magnitude, phase and delays. In mode 2, the weights are set here and the
		/// response work then goes to ComputeFixedPointResponse.
		/// </summary>
		public void ComputeSpectralMeasures(bool balanceWeights, bool useReference)
		{
			Vector magnitudeColumn = new Vector(SampleCount);
			Vector phaseColumn = new Vector(SampleCount);
			Vector groupColumn = new Vector(SampleCount);
			Vector magnitudeProduct = new Vector(SampleCount);
			Vector phaseProduct = new Vector(SampleCount);
			Vector groupProduct = new Vector(SampleCount);
			for (int i = 0; i < SampleCount; i++)
			{
				magnitudeProduct.Values[i] = 1.0;
				phaseProduct.Values[i] = 1.0;
				groupProduct.Values[i] = 1.0;
				// Products start from responseSeed, and each section multiplies into them.
				this.Response.CValues[i] = this.responseSeed;
				this.ResponsePhase.CValues[i] = this.responseSeed;
				this.ResponseGroup.CValues[i] = this.responseSeed;
			}
			MeanPhase = 0.0;
			this.PhaseAccum = new Vector(SampleCount);
			this.PhaseAccumB = new Vector(SampleCount);
			// Mode 1 rounds the section coefficients before they are evaluated.
			if (FixedPointMath.QuantizationSettings.Mode == 1)
			{
				this.QuantizeSections();
			}
			if (SectionTotal > 0)
			{
				// Runs in parallel; each call writes only its own column of the three residue
				// matrices.
				Parallel.For(0, SectionTotal, new Action<int>(this.ComputeSectionResponse));
				for (int i = 0; i < SectionTotal; i++)
				{
					magnitudeColumn.GetCol(this.ResidueMatrix, 0, i, SampleCount);
					magnitudeProduct.Mul(magnitudeColumn.Abs());
					phaseColumn.GetCol(this.ResidueMatrixB, 0, i, SampleCount);
					// Phase adds across cascaded sections, so the per-section phases on FreqStep
					// and PhaseAxis are summed here.
					this.PhaseAccum += MtxExpr.PhaseSpectrum(phaseColumn);
					phaseProduct.Mul(phaseColumn.Abs());
					groupColumn.GetCol(this.ResidueMatrixC, 0, i, SampleCount);
					this.PhaseAccumB += MtxExpr.PhaseSpectrum(groupColumn);
					groupProduct.Mul(groupColumn.Abs());
				}
			}
			double reference;
			int referenceIndex;
			// Largest product of section magnitudes on the FreqStep grid; its bin is the default
			// reference.
			phaseProduct.Max(out reference, out referenceIndex);
			// With a reference, the first section is scaled to reach RmsValue·NormalizationValues[2] at
			// bin ModeIndex. Otherwise it is scaled to unit gain at the peak bin.
			if (useReference)
			{
				reference = AppSettings.RmsValue * AppSettings.NormalizationValues[2];
				referenceIndex = AppSettings.ModeIndex;
			}
			else
			{
				phaseProduct.Max(out reference, out referenceIndex);
				reference = 1.0;
			}
			for (int i = 0; i < SectionTotal; i++)
			{
				if (balanceWeights)
				{
					if (i > 0)
					{
						reference = 1.0;
					}
					// Section 0 gets reference/|H_0| at the reference bin, and every later section
					// gets 1/|H_i|; a section with magnitude 4 there gets weight 0.25.
					SectionWeights.Values[i] = reference / Math387.CAbs(this.ResidueMatrixB.CValues[referenceIndex, i]);
				}
				// In mode 2, the weights are folded into the fixed-point numerators instead of
				// being applied here.
				if (FixedPointMath.QuantizationSettings.Mode != 2)
				{
					magnitudeColumn.GetCol(this.ResidueMatrix, 0, i, SampleCount);
					this.Response.Mul(magnitudeColumn * SectionWeights.Values[i]);
					phaseColumn.GetCol(this.ResidueMatrixB, 0, i, SampleCount);
					this.ResponsePhase.Mul(phaseColumn * SectionWeights.Values[i]);
				}
			}
			// Balancing runs after Response was built with the raw weights. Because it keeps the
			// product of all weights, the overall response is unchanged and only the per-section
			// levels move.
			if (balanceWeights && SectionTotal > 0)
			{
				this.BalanceSectionWeights();
			}
			if (FixedPointMath.QuantizationSettings.Mode == 2)
			{
				this.ComputeFixedPointResponse();
			}
			else
			{
				this.ComputeDelayResponse();
				if (AppSettings.NormalizeGain)
				{
					// Target gain from decibels: 0 dB gives 1 and −6 dB about 0.501.
					double targetGain = Math.Pow(10.0, AppSettings.NormalizationValues[0] / 20.0);
					this.SetPhaseShift(AppSettings.NormalizationValues[1], this.SampleRate);
					double gainProduct = 1.0;
					for (int i = 0; i < SectionTotal; i++)
					{
						this.ComputeSectionGain(i);
						// Gain at the normalization frequency is the product of each section's
						// magnitude times its weight, then times the added-root gain. For example,
						// a product of 0.5 with target 1 gives a factor of 2.
						gainProduct *= Math387.CAbs(this.Residues.CValues[0, i]) * SectionWeights.Values[i];
					}
					gainProduct *= Math387.CAbs(this.EvaluateAuxiliaryGain());
					// Stores the correction factor that brings the reference-frequency gain to the
					// target. Response is scaled by it here, and the next call reuses it through
					// NormalizationValues[2].
					AppSettings.NormalizationValues[2] = targetGain / gainProduct;
					this.Response *= AppSettings.NormalizationValues[2];
				}
				// Runs the two steps concurrently; both read Response, and they write separate
				// fields: LogMagnitude, or Unwrapped, PhaseSelected and GroupDelay.
				Parallel.Invoke(new Action[]
				{
					new Action(this.ComputeLogMagnitude),
					new Action(this.ComputeUnwrappedPhase)
				});
				this.AccumulateResponses();
				// Delays are computed while GroupDelay is still in radians; only afterwards is it
				// converted to degrees.
				this.ComputeDeltas();
				this.GroupDelay *= DegreesPerRadian;
			}
		}
		/// <summary>
		/// Spreads the section weights evenly while keeping their product. The largest weight w
		/// becomes 1 and every other weight is multiplied by w^(1/(N-1)). For example, [4,1,1]
		/// becomes [1,2,2] and then goes on toward equal weights. The loop stops once the largest
		/// weight is at most 1, or after N rounds. A single section keeps its weight.
		/// </summary>
		private void BalanceSectionWeights()
		{
			double maxWeight;
			int maxIndex;
			for (int i = 0; i < SectionTotal; i++)
			{
				SectionWeights.Max(out maxWeight, out maxIndex, 0, SectionTotal);
				if (maxWeight <= 1.0 || SectionTotal < 2)
				{
					return;
				}
				double factor = Math.Pow(maxWeight, 1.0 / ((double)SectionTotal - 1.0));
				for (int j = 0; j < SectionTotal; j++)
				{
					if (j != maxIndex)
					{
						SectionWeights.Values[j] *= factor;
					}
					else
					{
						SectionWeights.Values[j] /= maxWeight;
					}
				}
			}
		}
		/// <summary>
		/// Evaluates the given section as (b0 + b1z⁻¹ + b2z⁻²)/(a0 + a1z⁻¹ + a2z⁻²) at each bin of
		/// the three grids, writing only that section's column of the residue matrices.
		/// </summary>
		private void ComputeSectionResponse(int section)
		{
			Vector phasor = new Vector(3);
			Vector numerator = default(Vector);
			Vector denominator = default(Vector);
			Vector magnitude = new Vector(SampleCount);
			Vector derivPhasor = new Vector(3);
			Vector derivMagnitude = new Vector(SampleCount);
			numerator.GetRow(SosMatrix, section, 0, 3);
			denominator.GetRow(SosMatrix, section, 3, 3);
			for (int i = 0; i < SampleCount; i++)
			{
				// The last three phasor columns, reversed, give [1, e^(−jω), e^(−j2ω)] for this
				// bin.
				phasor.GetRow(this.PhasorMatrix, i, FrameLength - 3, 3);
				phasor.Reverse();
				TCplx num = phasor.CValues[0] * numerator.CValues[0] + phasor.CValues[1] * numerator.CValues[1] + phasor.CValues[2] * numerator.CValues[2];
				TCplx den = phasor.CValues[0] * denominator.CValues[0] + phasor.CValues[1] * denominator.CValues[1] + phasor.CValues[2] * denominator.CValues[2];
				this.ResidueMatrix.CValues[i, section] = num / den;
				magnitude.Values[i] = Math387.CAbs(this.ResidueMatrix.CValues[i, section]);
				derivPhasor.GetRow(this.PhasorDerivMatrix, i, FrameLength - 3, 3);
				derivPhasor.Reverse();
				num = derivPhasor.CValues[0] * numerator.CValues[0] + derivPhasor.CValues[1] * numerator.CValues[1] + derivPhasor.CValues[2] * numerator.CValues[2];
				den = derivPhasor.CValues[0] * denominator.CValues[0] + derivPhasor.CValues[1] * denominator.CValues[1] + derivPhasor.CValues[2] * denominator.CValues[2];
				this.ResidueMatrixB.CValues[i, section] = num / den;
				derivMagnitude.Values[i] = Math387.CAbs(this.ResidueMatrixB.CValues[i, section]);
				derivPhasor.GetRow(this.PhasorSecondMatrix, i, FrameLength - 3, 3);
				derivPhasor.Reverse();
				num = derivPhasor.CValues[0] * numerator.CValues[0] + derivPhasor.CValues[1] * numerator.CValues[1] + derivPhasor.CValues[2] * numerator.CValues[2];
				den = derivPhasor.CValues[0] * denominator.CValues[0] + derivPhasor.CValues[1] * denominator.CValues[1] + derivPhasor.CValues[2] * denominator.CValues[2];
				this.ResidueMatrixC.CValues[i, section] = num / den;
				derivMagnitude.Values[i] = Math387.CAbs(this.ResidueMatrixC.CValues[i, section]);
			}
		}
		/// <summary>
		/// Rounds every section's coefficients and weight in place through FixedPointMath; an
		/// exception ends the loop and leaves later sections unrounded.
		/// </summary>
		private void QuantizeSections()
		{
			Vector numerator = default(Vector);
			Vector denominator = default(Vector);
			Vector roundedNumerator = default(Vector);
			Vector roundedDenominator = default(Vector);
			try
			{
				for (int i = 0; i < SectionTotal; i++)
				{
					denominator.GetRow(SosMatrix, i, 3, 3);
					roundedDenominator = FixedPointMath.RoundVector(denominator);
					numerator.GetRow(SosMatrix, i, 0, 3);
					roundedNumerator = FixedPointMath.RoundVector(numerator);
					SectionWeights.Values[i] = FixedPointMath.RoundToFloatPrecision(SectionWeights.Values[i]);
					SosMatrix.SetRow(roundedNumerator, 0, i, 0, 3);
					SosMatrix.SetRow(roundedDenominator, 0, i, 3, 3);
				}
			}
			catch
			{
			}
		}
		/// <summary>
		/// Same evaluation as ComputeSectionResponse, but on the fixed-point scaled rows of
		/// SosMatrixC.
		/// </summary>
		private void ComputeScaledSectionResponse(int section)
		{
			Vector phasor = new Vector(3);
			Vector numerator = default(Vector);
			Vector denominator = default(Vector);
			Vector magnitude = new Vector(SampleCount);
			Vector derivPhasor = new Vector(3);
			Vector derivMagnitude = new Vector(SampleCount);
			numerator.GetRow(SosMatrixC, section, 0, 3);
			denominator.GetRow(SosMatrixC, section, 3, 3);
			for (int i = 0; i < SampleCount; i++)
			{
				phasor.GetRow(this.PhasorMatrix, i, FrameLength - 3, 3);
				phasor.Reverse();
				this.ResidueMatrix.CValues[i, section] = MtxExpr.DotProdc(phasor, numerator, false) / MtxExpr.DotProdc(phasor, denominator, false);
				magnitude.Values[i] = Math387.CAbs(this.ResidueMatrix.CValues[i, section]);
				derivPhasor.GetRow(this.PhasorDerivMatrix, i, FrameLength - 3, 3);
				derivPhasor.Reverse();
				this.ResidueMatrixB.CValues[i, section] = MtxExpr.DotProdc(derivPhasor, numerator, false) / MtxExpr.DotProdc(derivPhasor, denominator, false);
				derivMagnitude.Values[i] = Math387.CAbs(this.ResidueMatrixB.CValues[i, section]);
				derivPhasor.GetRow(this.PhasorSecondMatrix, i, FrameLength - 3, 3);
				derivPhasor.Reverse();
				this.ResidueMatrixC.CValues[i, section] = MtxExpr.DotProdc(derivPhasor, numerator, false) / MtxExpr.DotProdc(derivPhasor, denominator, false);
				derivMagnitude.Values[i] = Math387.CAbs(this.ResidueMatrixC.CValues[i, section]);
			}
		}
		/// <summary>
		/// Builds fixed-point sections in SosMatrixC. Each denominator is scaled, normalized and
		/// checked for roots on or outside the unit circle, and each numerator takes in its weight
		/// and a ratio of norm estimates. The scaled rows are then evaluated in the same way as the
		/// floating-point path.
		/// </summary>
		private void ComputeFixedPointResponse()
		{
			Vector numerator = default(Vector);
			Vector denominator = default(Vector);
			Vector scaledNumerator = default(Vector);
			Vector scaledDenominator = default(Vector);
			Matrix unscaled = default(Matrix);
			Vector scaledRow = new Vector(6);
			scaledRow.Complex = true;
			// unscaled keeps the weighted numerators from before ScaleAndNormalize; it is passed
			// to SetMatrixScale together with SosMatrixC.
			unscaled.Copy(SosMatrix);
			try
			{
				for (int i = 0; i < SectionTotal; i++)
				{
					denominator.GetRow(SosMatrix, i, 3, 3);
					scaledDenominator = FixedPointMath.ScaleAndNormalize(denominator);
					this.CheckRootMagnitudes(scaledDenominator);
					// Norm estimate from the Levinson-Durbin reflection coefficients of the scaled
					// denominator, stored as the section's gain.
					SectionGains.Values[i] = FixedPointMath.EstimateNorm(FixedPointMath.LevinsonDurbin(scaledDenominator, 256), FixedPointMath.QuantizationSettings.IsEnabled);
					SosMatrixC.SetRow(scaledDenominator, 0, i, 3, 3);
					// Only the first and last sections have their estimate rounded up to a power
					// of two.
					bool isInner = i != 0 && i != SectionTotal - 1;
					if (!isInner)
					{
						SectionGains.Values[i] = FixedPointMath.NextPowerOfTwo(SectionGains.Values[i]);
					}
				}
				for (int i = 0; i < SectionTotal; i++)
				{
					numerator.GetRow(SosMatrix, i, 0, 3);
					if (i == SectionTotal - 1)
					{
						scaledNumerator = FixedPointMath.ScaleAndNormalize(numerator * SectionWeights.Values[i]);
						scaledRow = numerator * SectionWeights.Values[i];
					}
					else
					{
						// Numerator i is scaled by weight_i·g_i/g_(i+1). The ratios telescope:
						// with gains [2,3,4] the numerators get 2/3 and 3/4, whose product is 2/4
						// = g_first/g_last, and the response later multiplies that back.
						scaledNumerator = FixedPointMath.ScaleAndNormalize(numerator * SectionWeights.Values[i] * SectionGains.Values[i] / SectionGains.Values[i + 1]);
						scaledRow = numerator * SectionWeights.Values[i] * SectionGains.Values[i] / SectionGains.Values[i + 1];
					}
					SosMatrixC.SetRow(scaledNumerator, 0, i, 0, 3);
					unscaled.SetRow(scaledRow, 0, i, 0, 3);
				}
			}
			catch
			{
			}
			FixedPointMath.SetMatrixScale(unscaled, SosMatrixC, 6 * SectionTotal);
			Vector magnitudeColumn = new Vector(SampleCount);
			Vector phaseColumn = new Vector(SampleCount);
			Vector groupColumn = new Vector(SampleCount);
			Vector magnitudeProduct = new Vector(SampleCount);
			Vector phaseProduct = new Vector(SampleCount);
			Vector groupProduct = new Vector(SampleCount);
			for (int i = 0; i < SampleCount; i++)
			{
				magnitudeProduct.Values[i] = 1.0;
				phaseProduct.Values[i] = 1.0;
				this.Response.CValues[i] = this.responseSeed;
				this.ResponsePhase.CValues[i] = this.responseSeed;
				this.ResponseGroup.CValues[i] = this.responseSeed;
			}
			MeanPhase = 0.0;
			this.PhaseAccum = new Vector(SampleCount);
			this.PhaseAccumB = new Vector(SampleCount);
			// Weights and gain ratios are already inside SosMatrixC, so the products below
			// multiply the raw section responses.
			Parallel.For(0, SectionTotal, new Action<int>(this.ComputeScaledSectionResponse));
			for (int i = 0; i < SectionTotal; i++)
			{
				magnitudeColumn.GetCol(this.ResidueMatrix, 0, i, SampleCount);
				magnitudeProduct.Mul(magnitudeColumn.Abs());
				phaseColumn.GetCol(this.ResidueMatrixB, 0, i, SampleCount);
				this.PhaseAccum += MtxExpr.PhaseSpectrum(phaseColumn);
				phaseProduct.Mul(phaseColumn.Abs());
				magnitudeColumn.GetCol(this.ResidueMatrix, 0, i, SampleCount);
				this.Response.Mul(magnitudeColumn);
				phaseColumn.GetCol(this.ResidueMatrixB, 0, i, SampleCount);
				this.ResponsePhase.Mul(phaseColumn);
				groupColumn.GetCol(this.ResidueMatrixC, 0, i, SampleCount);
				this.PhaseAccumB += MtxExpr.PhaseSpectrum(groupColumn);
				groupProduct.Mul(groupColumn.Abs());
			}
			// Undoes the telescoped product g_first/g_last of the numerator ratios; with gains
			// [2,3,4] the factor is 4/2 = 2.
			this.Response *= SectionGains.Values[SectionTotal - 1] / SectionGains.Values[0];
			this.ResponsePhase *= SectionGains.Values[SectionTotal - 1] / SectionGains.Values[0];
			Parallel.Invoke(new Action[]
			{
				new Action(this.ComputeLogMagnitude),
				new Action(this.ComputeUnwrappedPhase)
			});
			// Group delay here comes from the scaled SosMatrixC rows and, unlike the
			// floating-point path, does not include the added-root sections.
			this.AccumulateSpectra();
			this.ComputeDeltas();
			this.GroupDelay *= DegreesPerRadian;
		}
		/// <summary>
		/// |Gain·N| at the BasisMatrix frequency, for the numerator alone; DesignSectionResponse
		/// uses it.
		/// </summary>
		private void ComputeNormA()
		{
			int length = NumPoly.Length;
			Vector basis = new Vector(length);
			basis.GetRow(this.BasisMatrix, 0, FrameLength - length, length);
			basis.Reverse();
			NormA = Math387.CAbs(MtxExpr.DotProdc(basis, NumPoly * Gain, false));
		}
		/// <summary>
		/// Stores the given section's complex response at the BasisMatrix frequency in row 0 of
		/// Residues.
		/// </summary>
		private void ComputeSectionGain(int section)
		{
			Vector basis = new Vector(3);
			Vector numerator = default(Vector);
			Vector denominator = default(Vector);
			numerator.GetRow(SosMatrix, section, 0, 3);
			denominator.GetRow(SosMatrix, section, 3, 3);
			basis.GetRow(this.BasisMatrix, 0, FrameLength - 3, 3);
			basis.Reverse();
			this.Residues.CValues[0, section] = MtxExpr.DotProdc(basis, numerator, false) / MtxExpr.DotProdc(basis, denominator, false);
		}
		/// <summary>
		/// |Gain·N/D| of the direct-form polynomials at the BasisMatrix frequency.
		/// </summary>
		private void ComputeNormB()
		{
			int numLength = NumPoly.Length;
			int denLength = DenPoly.Length;
			Vector numBasis = new Vector(numLength);
			Vector denBasis = new Vector(denLength);
			numBasis.GetRow(this.BasisMatrix, 0, FrameLength - numLength, numLength);
			numBasis.Reverse();
			denBasis.GetRow(this.BasisMatrix, 0, FrameLength - denLength, denLength);
			denBasis.Reverse();
			NormB = Math387.CAbs(MtxExpr.DotProdc(numBasis, NumPoly * Gain, false) / MtxExpr.DotProdc(denBasis, DenPoly, false));
		}
		/// <summary>
		/// Complex response NumGain·NB/DB of the added roots at the BasisMatrix frequency; callers
		/// use its magnitude.
		/// </summary>
		private TCplx EvaluateAuxiliaryGain()
		{
			int numLength = NumPolyB.Length;
			int denLength = DenPolyB.Length;
			Vector numBasis = new Vector(numLength);
			Vector denBasis = new Vector(denLength);
			numBasis.GetRow(this.BasisMatrix, 0, FrameLength - numLength, numLength);
			numBasis.Reverse();
			denBasis.GetRow(this.BasisMatrix, 0, FrameLength - denLength, denLength);
			denBasis.Reverse();
			return MtxExpr.DotProdc(numBasis, NumPolyB * NumGain, false) / MtxExpr.DotProdc(denBasis, DenPolyB, false);
		}
		/// <summary>
		/// Direct-form path. Expands the roots into NumPoly and DenPoly, optionally recomputes the
		/// roots from them, applies the quantization mode, and evaluates Gain·N/D on the three
		/// grids before the shared post-processing. Returns Response.
		/// </summary>
		public Vector DesignPolynomialFilter(bool computeRoots)
		{
			this.ComputePolyPair();
			if (computeRoots)
			{
				// Replaces NumeratorPoly and DenominatorPoly with the roots of the newly expanded
				// polynomials.
				this.TryComputeRootsPair();
			}
			// Gain is restored from BaseGain on every call, so the 1 left by an earlier mode 2
			// pass does not carry over.
			Gain = BaseGain;
			// Mode 2 folds Gain into the scaled numerator and stores a power-of-two norm estimate
			// of the denominator in AppSettings.MeanValue.
			if (FixedPointMath.QuantizationSettings.Mode == 2)
			{
				NumPoly = FixedPointMath.ScaleAndNormalize(NumPoly * Gain);
				Gain = 1.0;
				DenPoly = FixedPointMath.ScaleAndNormalize(DenPoly);
				Vector reflection = FixedPointMath.LevinsonDurbin(DenPoly, 256);
				AppSettings.MeanValue = FixedPointMath.EstimateNorm(reflection, FixedPointMath.QuantizationSettings.IsEnabled);
				AppSettings.MeanValue = FixedPointMath.NextPowerOfTwo(AppSettings.MeanValue);
			}
			if (FixedPointMath.QuantizationSettings.Mode == 1)
			{
				NumPoly = FixedPointMath.RoundVector(NumPoly);
				Gain = FixedPointMath.RoundToFloatPrecision(Gain);
				DenPoly = FixedPointMath.RoundVector(DenPoly);
			}
			int numLength = NumPoly.Length;
			int denLength = DenPoly.Length;
			Vector numPhasor = new Vector(numLength);
			Vector denPhasor = new Vector(denLength);
			for (int i = 0; i < SampleCount; i++)
			{
				numPhasor.GetRow(this.PhasorMatrix, i, FrameLength - numLength, numLength);
				numPhasor.Reverse();
				denPhasor.GetRow(this.PhasorMatrix, i, FrameLength - denLength, denLength);
				denPhasor.Reverse();
				this.Response.CValues[i] = MtxExpr.DotProdc(numPhasor, NumPoly * Gain, false) / MtxExpr.DotProdc(denPhasor, DenPoly, false);
				numPhasor.GetRow(this.PhasorDerivMatrix, i, FrameLength - numLength, numLength);
				numPhasor.Reverse();
				denPhasor.GetRow(this.PhasorDerivMatrix, i, FrameLength - denLength, denLength);
				denPhasor.Reverse();
				this.ResponsePhase.CValues[i] = MtxExpr.DotProdc(numPhasor, NumPoly * Gain, false) / MtxExpr.DotProdc(denPhasor, DenPoly, false);
				numPhasor.GetRow(this.PhasorSecondMatrix, i, FrameLength - numLength, numLength);
				numPhasor.Reverse();
				denPhasor.GetRow(this.PhasorSecondMatrix, i, FrameLength - denLength, denLength);
				denPhasor.Reverse();
				this.ResponseGroup.CValues[i] = MtxExpr.DotProdc(numPhasor, NumPoly * Gain, false) / MtxExpr.DotProdc(denPhasor, DenPoly, false);
			}
			// Phase sums start from this response; ComputeDelayResponse then adds the added-root
			// phase.
			this.PhaseAccum = MtxExpr.PhaseSpectrum(this.ResponsePhase);
			this.PhaseAccumB = MtxExpr.PhaseSpectrum(this.ResponseGroup);
			this.ComputeDelayResponse();
			// Same normalization as the section path, but the gain comes from NormB instead of a
			// product over sections.
			if (AppSettings.NormalizeGain)
			{
				double targetGain = Math.Pow(10.0, AppSettings.NormalizationValues[0] / 20.0);
				this.SetPhaseShift(AppSettings.NormalizationValues[1], this.SampleRate);
				this.ComputeNormB();
				double currentGain = NormB * Math387.CAbs(this.EvaluateAuxiliaryGain());
				AppSettings.NormalizationValues[2] = targetGain / currentGain;
				this.Response *= AppSettings.NormalizationValues[2];
			}
			Parallel.Invoke(new Action[]
			{
				new Action(this.ComputeLogMagnitude),
				new Action(this.ComputeUnwrappedPhase)
			});
			this.AccumulateResponses();
			this.ComputeDeltas();
			this.GroupDelay *= DegreesPerRadian;
			return this.Response;
		}
		/// <summary>
		/// Multiplies the response of the added zeros and poles (NumPolyB/DenPolyB) into Response,
		/// ResponsePhase and ResponseGroup, and adds its phase to PhaseAccum and PhaseAccumB. It
		/// must therefore run after those already hold the main filter. Returns Response.
		/// </summary>
		public Vector ComputeDelayResponse()
		{
			// With KeepExtraPolynomials set, NumPolyB and DenPolyB are reused as they are.
			if (!AppSettings.KeepExtraPolynomials)
			{
				this.ComputePolyCoefficientsB();
			}
			int numLength = NumPolyB.Length;
			int denLength = DenPolyB.Length;
			Vector numPhasor = new Vector(numLength);
			Vector denPhasor = new Vector(denLength);
			if (FixedPointMath.QuantizationSettings.Mode == 1)
			{
				NumPolyB = FixedPointMath.RoundVector(NumPolyB);
				NumGain = FixedPointMath.RoundToFloatPrecision(NumGain);
				DenPolyB = FixedPointMath.RoundVector(DenPolyB);
			}
			for (int i = 0; i < SampleCount; i++)
			{
				numPhasor.GetRow(this.PhasorMatrix, i, FrameLength - numLength, numLength);
				numPhasor.Reverse();
				denPhasor.GetRow(this.PhasorMatrix, i, FrameLength - denLength, denLength);
				denPhasor.Reverse();
				// Only the FreqAxis response includes NumGain; the FreqStep and PhaseAxis
				// responses use the bare polynomial ratio.
				this.ResponseNorm.CValues[i] = MtxExpr.DotProdc(numPhasor, NumGain * NumPolyB, false) / MtxExpr.DotProdc(denPhasor, DenPolyB, false);
				numPhasor.GetRow(this.PhasorDerivMatrix, i, FrameLength - numLength, numLength);
				numPhasor.Reverse();
				denPhasor.GetRow(this.PhasorDerivMatrix, i, FrameLength - denLength, denLength);
				denPhasor.Reverse();
				this.ResponseDerivA.CValues[i] = MtxExpr.DotProdc(numPhasor, NumPolyB, false) / MtxExpr.DotProdc(denPhasor, DenPolyB, false);
				numPhasor.GetRow(this.PhasorSecondMatrix, i, FrameLength - numLength, numLength);
				numPhasor.Reverse();
				denPhasor.GetRow(this.PhasorSecondMatrix, i, FrameLength - denLength, denLength);
				denPhasor.Reverse();
				this.ResponseDerivB.CValues[i] = MtxExpr.DotProdc(numPhasor, NumPolyB, false) / MtxExpr.DotProdc(denPhasor, DenPolyB, false);
			}
			this.PhaseAccum += MtxExpr.PhaseSpectrum(this.ResponseDerivA);
			this.PhaseAccumB += MtxExpr.PhaseSpectrum(this.ResponseDerivB);
			this.Response.Mul(this.ResponseNorm);
			this.ResponsePhase.Mul(this.ResponseDerivA);
			this.ResponseGroup.Mul(this.ResponseDerivB);
			return this.Response;
		}
		/// <summary>
		/// FIR path. Evaluates Gain·NumPoly alone on the three grids, multiplies in the added
		/// roots, optionally normalizes, and computes the delay through ComputeRampedPhase. Returns
		/// Response.
		/// </summary>
		public Vector DesignSectionResponse(bool coefficientsReady)
		{
			int length = NumPoly.Length;
			// With more than 500 coefficients, the previous Response is returned and nothing is
			// evaluated.
			if (length > 500)
			{
				return this.Response;
			}
			if (!coefficientsReady)
			{
				this.ComputePolyCoefficients();
			}
			// A leading coefficient of exactly 1, as produced by expanding roots, is scaled by
			// BaseGain.
			if (NumPoly.CValues[0] == 1.0)
			{
				NumPoly *= BaseGain;
			}
			// Caps Gain at 10 by moving the excess into the coefficients: Gain 40 becomes
			// NumPoly×4 with Gain 10, so the product stays the same.
			if (Gain > 10.0)
			{
				NumPoly *= Gain / 10.0;
				Gain = 10.0;
			}
			length = NumPoly.Length;
			if (FixedPointMath.QuantizationSettings.Mode == 2)
			{
				NumPoly = FixedPointMath.ScaleAndNormalize(NumPoly * Gain);
				Gain = 1.0;
			}
			if (FixedPointMath.QuantizationSettings.Mode == 1)
			{
				NumPoly = FixedPointMath.RoundVector(NumPoly);
				Gain = FixedPointMath.RoundToFloatPrecision(Gain);
			}
			Vector phasor = new Vector(length);
			Vector derivPhasor = new Vector(length);
			// These are new vectors, so any caller still holding the old Response keeps the old
			// values.
			this.Response = new Vector(SampleCount * 2);
			this.Response.Complex = true;
			this.ResponsePhase = new Vector(SampleCount * 2);
			this.ResponsePhase.Complex = true;
			this.ResponseGroup = new Vector(SampleCount * 2);
			this.ResponseGroup.Complex = true;
			for (int i = 0; i < SampleCount; i++)
			{
				phasor.GetRow(this.PhasorMatrix, i, FrameLength - length, length);
				phasor.Reverse();
				this.Response.CValues[i] = MtxExpr.DotProdc(phasor, NumPoly * Gain, false);
				derivPhasor.GetRow(this.PhasorDerivMatrix, i, FrameLength - length, length);
				derivPhasor.Reverse();
				this.ResponsePhase.CValues[i] = MtxExpr.DotProdc(derivPhasor, NumPoly * Gain, false);
				derivPhasor.GetRow(this.PhasorSecondMatrix, i, FrameLength - length, length);
				derivPhasor.Reverse();
				this.ResponseGroup.CValues[i] = MtxExpr.DotProdc(derivPhasor, NumPoly * Gain, false);
			}
			this.PhaseAccum = MtxExpr.PhaseSpectrum(this.ResponsePhase);
			this.PhaseAccumB = MtxExpr.PhaseSpectrum(this.ResponseGroup);
			this.ComputeDelayResponse();
			// Normalization is skipped in mode 2, where the gain is already folded into the scaled
			// coefficients.
			if (AppSettings.NormalizeGain && FixedPointMath.QuantizationSettings.Mode != 2)
			{
				double targetGain = Math.Pow(10.0, AppSettings.NormalizationValues[0] / 20.0);
				this.SetPhaseShift(AppSettings.NormalizationValues[1], this.SampleRate);
				this.ComputeNormA();
				double currentGain = NormA * Math387.CAbs(this.EvaluateAuxiliaryGain());
				AppSettings.NormalizationValues[2] = targetGain / currentGain;
				this.Response *= AppSettings.NormalizationValues[2];
			}
			// Recreated before ComputeUnwrappedPhase writes into it.
			this.GroupDelay = new Vector(SampleCount);
			Parallel.Invoke(new Action[]
			{
				new Action(this.ComputeLogMagnitude),
				new Action(this.ComputeUnwrappedPhase)
			});
			// FIR group delay from the ramp-weighted coefficients takes the place of the section
			// sums used by the IIR paths.
			this.ComputeRampedPhase();
			this.ComputeDeltas();
			this.GroupDelay *= DegreesPerRadian;
			return this.Response;
		}
		/// <summary>
		/// Precomputes cos and sin of ω and 2ω for FreqAxis (scaled by InputScale) and for
		/// FreqStep, the tables ComputeSectionGroupDelay needs. SetFrequencyRange calls it, so
		/// FreqStep from BuildSampleGrid must already be current.
		/// </summary>
		public void ComputeAngleTables()
		{
			Vector angle = this.FreqAxis * this.TwoPi / (this.SampleRate * AppSettings.InputScale);
			Vector stepAngle = this.FreqStep * this.TwoPi / this.SampleRate;
			for (int i = 0; i < SampleCount; i++)
			{
				this.cosA.Values[i] = Math.Cos(angle.Values[i]);
				this.cos2A.Values[i] = Math.Cos(angle.Values[i] * 2.0);
				this.sinA.Values[i] = Math.Sin(angle.Values[i]);
				this.sin2A.Values[i] = Math.Sin(angle.Values[i] * 2.0);
				this.cosB.Values[i] = Math.Cos(stepAngle.Values[i]);
				this.cos2B.Values[i] = Math.Cos(stepAngle.Values[i] * 2.0);
				this.sinB.Values[i] = Math.Sin(stepAngle.Values[i]);
				this.sin2B.Values[i] = Math.Sin(stepAngle.Values[i] * 2.0);
			}
		}
		/// <summary>
		/// Sums the numerator delay minus the denominator delay over the fixed-point sections, on
		/// both grids, then clamps the result.
		/// </summary>
		public void AccumulateSpectra()
		{
			Vector row = default(Vector);
			this.SumRe = new Vector(SampleCount);
			this.SumIm = new Vector(SampleCount);
			for (int i = 0; i < SectionTotal; i++)
			{
				row.GetRow(SosMatrixC, i, 0, 3);
				this.SumRe += this.ComputeSectionGroupDelay(row, this.cosA, this.cos2A, this.sinA, this.sin2A);
				this.SumIm += this.ComputeSectionGroupDelay(row, this.cosB, this.cos2B, this.sinB, this.sin2B);
				row.GetRow(SosMatrixC, i, 3, 3);
				this.SumRe -= this.ComputeSectionGroupDelay(row, this.cosA, this.cos2A, this.sinA, this.sin2A);
				this.SumIm -= this.ComputeSectionGroupDelay(row, this.cosB, this.cos2B, this.sinB, this.sin2B);
			}
			this.ClampSums();
		}
		/// <summary>
		/// Same sum over SosMatrix, plus the added-root sections.
		/// </summary>
		public void AccumulateResponses()
		{
			Vector row = default(Vector);
			this.SumRe = new Vector(SampleCount);
			this.SumIm = new Vector(SampleCount);
			for (int i = 0; i < SectionTotal; i++)
			{
				row.GetRow(SosMatrix, i, 0, 3);
				this.SumRe += this.ComputeSectionGroupDelay(row, this.cosA, this.cos2A, this.sinA, this.sin2A);
				this.SumIm += this.ComputeSectionGroupDelay(row, this.cosB, this.cos2B, this.sinB, this.sin2B);
				row.GetRow(SosMatrix, i, 3, 3);
				this.SumRe -= this.ComputeSectionGroupDelay(row, this.cosA, this.cos2A, this.sinA, this.sin2A);
				this.SumIm -= this.ComputeSectionGroupDelay(row, this.cosB, this.cos2B, this.sinB, this.sin2B);
			}
			this.AccumulateRootTerms();
			this.ClampSums();
		}
		public void AccumulateRootTerms()
		{
			if (AppSettings.AddedPoleCount > 0 || AppSettings.AddedZeroCount > 0)
			{
				// SosMatrixB is rebuilt from Numerator and Denominator on every call, so changes
				// to the added roots take effect here.
				this.BuildTransformMatrix();
				Vector row = default(Vector);
				for (int i = 0; i < HalfOrder; i++)
				{
					row.GetRow(SosMatrixB, i, 0, 3);
					this.SumRe += this.ComputeSectionGroupDelay(row, this.cosA, this.cos2A, this.sinA, this.sin2A);
					this.SumIm += this.ComputeSectionGroupDelay(row, this.cosB, this.cos2B, this.sinB, this.sin2B);
					row.GetRow(SosMatrixB, i, 3, 3);
					this.SumRe -= this.ComputeSectionGroupDelay(row, this.cosA, this.cos2A, this.sinA, this.sin2A);
					this.SumIm -= this.ComputeSectionGroupDelay(row, this.cosB, this.cos2B, this.sinB, this.sin2B);
				}
			}
		}
		/// <summary>
		/// Group delay in samples of one quadratic c0 + c1z⁻¹ + c2z⁻². With P(ω) = c0e^(j2ω) +
		/// c1e^(jω) + c2 the section equals e^(−j2ω)P, so the delay is 2 − d(arg P)/dω = 2 − (Re
		/// P·dIm P − Im P·dRe P)/|P|². Example: [0,0,1] gives 2 and [1,0,0] gives 0.
		/// </summary>
		private Vector ComputeSectionGroupDelay(Vector coefficients, Vector cosOmega, Vector cos2Omega, Vector sinOmega, Vector sin2Omega)
		{
			coefficients = this.ToComplex(coefficients);
			Vector delay = new Vector(SampleCount);
			Vector re = new Vector(3);
			Vector im = new Vector(3);
			double threshold = 1E-06;
			bool hasImaginary = false;
			// Any imaginary part above 1e−6 forces the general formula.
			for (int i = 0; i < 3; i++)
			{
				re.Values[i] = coefficients.CValues[i].Re;
				im.Values[i] = coefficients.CValues[i].Im;
				if (Math.Abs(im.Values[i]) > threshold)
				{
					hasImaginary = true;
				}
			}
			double symmetricDiff = 0.0;
			double antisymmetricDiff = 0.0;
			// Real coefficients equal to their mirror image, or to its negative, form a
			// linear-phase row whose delay is exactly 1 sample, e.g. [1,2,1] or [1,0,−1].
			if (!hasImaginary)
			{
				Vector mirrored = new Vector(6);
				mirrored.Complex = true;
				mirrored.CValues[0] = coefficients.CValues[2];
				mirrored.CValues[1] = coefficients.CValues[1];
				mirrored.CValues[2] = coefficients.CValues[0];
				for (int i = 0; i <= 2; i++)
				{
					symmetricDiff += Math387.CAbs(coefficients.CValues[i] - mirrored.CValues[i]);
					antisymmetricDiff += Math387.CAbs(coefficients.CValues[i] + mirrored.CValues[i]);
				}
			}
			if (!(symmetricDiff < threshold || antisymmetricDiff < threshold) || hasImaginary)
			{
				// imagPart and realPart are Im P and Re P; realDeriv is dIm P/dω and imagDeriv is
				// dRe P/dω.
				Vector imagPart = im.Values[0] * cos2Omega + re.Values[0] * sin2Omega + im.Values[1] * cosOmega + re.Values[1] * sinOmega + im.Values[2];
				Vector realPart = re.Values[0] * cos2Omega - im.Values[0] * sin2Omega + re.Values[1] * cosOmega - im.Values[1] * sinOmega + re.Values[2];
				Vector realDeriv = -2.0 * im.Values[0] * sin2Omega + 2.0 * re.Values[0] * cos2Omega - im.Values[1] * sinOmega + re.Values[1] * cosOmega;
				Vector imagDeriv = -2.0 * re.Values[0] * sin2Omega - 2.0 * im.Values[0] * cos2Omega - re.Values[1] * sinOmega - im.Values[1] * cosOmega;
				// |P|² expanded in cos and sin of ω and 2ω.
				Vector magnitudeSquared = Math.Pow(re.Values[0], 2.0) + Math.Pow(im.Values[0], 2.0) + Math.Pow(re.Values[1], 2.0) + Math.Pow(im.Values[1], 2.0) + Math.Pow(re.Values[2], 2.0) + Math.Pow(im.Values[2], 2.0) + 2.0 * cosOmega * (re.Values[0] * re.Values[1] + im.Values[0] * im.Values[1] + re.Values[1] * re.Values[2] + im.Values[1] * im.Values[2]) + 2.0 * sinOmega * (re.Values[0] * im.Values[1] - re.Values[1] * im.Values[0] + re.Values[1] * im.Values[2] - re.Values[2] * im.Values[1]) + 2.0 * cos2Omega * (re.Values[0] * re.Values[2] + im.Values[0] * im.Values[2]) + 2.0 * sin2Omega * (re.Values[0] * im.Values[2] - re.Values[2] * im.Values[0]);
				for (int i = 0; i < SampleCount; i++)
				{
					// A zero of P at this bin divides by zero: −∞ maps to MinFrequency, +∞ to
					// MaxFrequency and NaN to 0.
					delay.Values[i] = 2.0 - (realPart.Values[i] * realDeriv.Values[i] - imagPart.Values[i] * imagDeriv.Values[i]) / magnitudeSquared.Values[i];
					if (double.IsNegativeInfinity(delay.Values[i]))
					{
						delay.Values[i] = AppSettings.MinFrequency;
					}
					if (double.IsInfinity(delay.Values[i]))
					{
						delay.Values[i] = AppSettings.MaxFrequency;
					}
					if (double.IsNaN(delay.Values[i]))
					{
						delay.Values[i] = 0.0;
					}
				}
			}
			else
			{
				// delay starts at zero, so this sets every bin to 1.
				delay += 1.0;
			}
			return delay;
		}
		/// <summary>
		/// FIR group delay as Re(Σ k·h_k z⁻ᵏ / Σ h_k z⁻ᵏ), on FreqAxis (SumRe) and FreqStep
		/// (SumIm). For a one-sample delay h = [0,1], both sums are e^(−jω) and the ratio is 1.
		/// </summary>
		public void ComputeRampedPhase()
		{
			int length = NumPoly.Length;
			this.SumRe = new Vector(SampleCount);
			this.SumIm = new Vector(SampleCount);
			Vector ramp = new Vector(length);
			ramp = MtxExpr.Ramp(length, 0.0, 1.0);
			Vector weighted = new Vector(length * 2);
			weighted.Complex = true;
			Vector weightedResponse = new Vector(SampleCount * 2);
			weightedResponse.Complex = true;
			Vector weightedDeriv = new Vector(SampleCount * 2);
			weightedDeriv.Complex = true;
			Vector plainResponse = new Vector(SampleCount * 2);
			plainResponse.Complex = true;
			Vector plainDeriv = new Vector(SampleCount * 2);
			plainDeriv.Complex = true;
			for (int i = 0; i < length; i++)
			{
				weighted.CValues[i] = Gain * NumPoly.CValues[i] * ramp.Values[i];
			}
			// ComputeProjections reads NumPoly.Length coefficients, so both vectors passed here
			// have the length of NumPoly.
			this.ComputeProjections(weighted, ref weightedResponse, ref weightedDeriv);
			this.ComputeProjections(Gain * NumPoly, ref plainResponse, ref plainDeriv);
			for (int i = 0; i < SampleCount; i++)
			{
				this.SumRe.Values[i] = (weightedResponse.CValues[i] / plainResponse.CValues[i]).Re;
				this.SumIm.Values[i] = (weightedDeriv.CValues[i] / plainDeriv.CValues[i]).Re;
				// Non-finite ratios at zeros of the response are mapped the same way as in
				// ComputeSectionGroupDelay.
				if (double.IsNegativeInfinity(this.SumRe.Values[i]))
				{
					this.SumRe.Values[i] = AppSettings.MinFrequency;
				}
				if (double.IsInfinity(this.SumRe.Values[i]))
				{
					this.SumRe.Values[i] = AppSettings.MaxFrequency;
				}
				if (double.IsNaN(this.SumRe.Values[i]))
				{
					this.SumRe.Values[i] = 0.0;
				}
				if (double.IsNegativeInfinity(this.SumIm.Values[i]))
				{
					this.SumIm.Values[i] = AppSettings.MinFrequency;
				}
				if (double.IsInfinity(this.SumIm.Values[i]))
				{
					this.SumIm.Values[i] = AppSettings.MaxFrequency;
				}
				if (double.IsNaN(this.SumIm.Values[i]))
				{
					this.SumIm.Values[i] = 0.0;
				}
			}
			// Added roots are summed on top before clamping.
			this.AccumulateRootTerms();
			this.ClampSums();
		}
		/// <summary>
		/// Keeps both delay sums inside [MinFrequency, MaxFrequency].
		/// </summary>
		private void ClampSums()
		{
			for (int i = 0; i < SampleCount; i++)
			{
				if (this.SumRe.Values[i] > AppSettings.MaxFrequency)
				{
					this.SumRe.Values[i] = AppSettings.MaxFrequency;
				}
				if (this.SumRe.Values[i] < AppSettings.MinFrequency)
				{
					this.SumRe.Values[i] = AppSettings.MinFrequency;
				}
				if (this.SumIm.Values[i] > AppSettings.MaxFrequency)
				{
					this.SumIm.Values[i] = AppSettings.MaxFrequency;
				}
				if (this.SumIm.Values[i] < AppSettings.MinFrequency)
				{
					this.SumIm.Values[i] = AppSettings.MinFrequency;
				}
			}
		}
		/// <summary>
		/// Evaluates coefficients on PhasorMatrix and PhasorDerivMatrix. The length comes from
		/// NumPoly, so coefficients must be exactly that long, and primary and derivative must hold
		/// SampleCount complex values.
		/// </summary>
		public void ComputeProjections(Vector coefficients, ref Vector primary, ref Vector derivative)
		{
			int length = NumPoly.Length;
			Vector phasor = new Vector(length);
			Vector derivPhasor = new Vector(length);
			for (int i = 0; i < SampleCount; i++)
			{
				phasor.GetRow(this.PhasorMatrix, i, FrameLength - length, length);
				phasor.Reverse();
				primary.CValues[i] = MtxExpr.DotProdc(phasor, coefficients, false);
				derivPhasor.GetRow(this.PhasorDerivMatrix, i, FrameLength - length, length);
				derivPhasor.Reverse();
				derivative.CValues[i] = MtxExpr.DotProdc(derivPhasor, coefficients, false);
			}
		}
		/// <summary>
		/// UnwrappedB is derived from Unwrapped on FreqStep, and DeltaSpan from the phase of
		/// Response on FreqAxis.
		/// </summary>
		private void ComputeDeltas()
		{
			this.ComputeDelta(this.Unwrapped, true);
			this.ComputeDelta(this.GroupDelay, false);
		}
		/// <summary>
		/// Unwraps with period π: each step is wrapped into [−π/2, π/2] and the corrections
		/// accumulate, but steps smaller than π/4 are left alone. A nonzero startValue shifts the
		/// output to begin there, while 0 keeps the input's first value. Example: a step of 3.0
		/// becomes −0.14 by subtracting π.
		/// </summary>
		public Vector UnwrapPhase(Vector phase, double startValue)
		{
			int length = phase.Length;
			Vector result = new Vector(length);
			Vector diff = new Vector(length - 1);
			Vector wrapped = new Vector(length - 1);
			Vector correction = new Vector(length - 1);
			double offset = 0.0;
			if (startValue != 0.0)
			{
				offset = startValue - phase.Values[0];
				result.Values[0] = offset + phase.Values[0];
			}
			else
			{
				result.Values[0] = phase.Values[0];
			}
			diff.Difference(phase, 0, 0, length - 1);
			for (int i = 0; i <= length - 2; i++)
			{
				// C# % keeps the sign of the dividend, so a negative remainder is shifted up by
				// π/2 instead of down.
				if ((diff.Values[i] + this.Pi / 2.0) % this.Pi >= 0.0)
				{
					wrapped.Values[i] = (diff.Values[i] + this.Pi / 2.0) % this.Pi - this.Pi / 2.0;
				}
				else
				{
					wrapped.Values[i] = (diff.Values[i] + this.Pi / 2.0) % this.Pi + this.Pi / 2.0;
				}
				// A positive step of exactly π/2 stays +π/2 rather than flipping to −π/2.
				if (wrapped.Values[i] == -this.Pi / 2.0 && diff.Values[i] > 0.0)
				{
					wrapped.Values[i] = this.Pi / 2.0;
				}
				correction.Values[i] = wrapped.Values[i] - diff.Values[i];
				if (Math.Abs(diff.Values[i]) < this.Pi / 4.0)
				{
					correction.Values[i] = 0.0;
				}
				offset += correction.Values[i];
				result.Values[i + 1] = phase.Values[i + 1] + offset;
			}
			return result;
		}
		/// <summary>
		/// Phase delay in samples, −phase/ω per bin, clamped to [MinFrequency, MaxFrequency] with
		/// NaN set to 0. Example: −π/2 rad at ω = π/4 gives 2. The step grid uses 2π/SampleRate,
		/// while FreqAxis also divides by InputScale.
		/// </summary>
		private void ComputeDelta(Vector phase, bool useStepAxis)
		{
			double scale = this.TwoPi / (this.SampleRate * AppSettings.InputScale);
			if (useStepAxis)
			{
				scale = this.TwoPi / this.SampleRate;
				for (int i = 0; i < SampleCount; i++)
				{
					// FreqStep bin 0 is MinStep rather than 0 (see BuildSampleGrid), so the lowest
					// bin does not divide by zero.
					this.UnwrappedB.Values[i] = -phase.Values[i] / (this.FreqStep.Values[i] * scale);
					if (!double.IsInfinity(this.UnwrappedB.Values[i]) && !(this.UnwrappedB.Values[i] > AppSettings.MaxFrequency))
					{
						if (!double.IsNegativeInfinity(this.UnwrappedB.Values[i]) && !(this.UnwrappedB.Values[i] < AppSettings.MinFrequency))
						{
							if (double.IsNaN(this.UnwrappedB.Values[i]))
							{
								this.UnwrappedB.Values[i] = 0.0;
							}
						}
						else
						{
							this.UnwrappedB.Values[i] = AppSettings.MinFrequency;
						}
					}
					else
					{
						this.UnwrappedB.Values[i] = AppSettings.MaxFrequency;
					}
				}
			}
			else
			{
				for (int i = 0; i < SampleCount; i++)
				{
					this.DeltaSpan.Values[i] = -phase.Values[i] / (this.FreqAxis.Values[i] * scale);
					if (!double.IsInfinity(this.DeltaSpan.Values[i]) && !(this.DeltaSpan.Values[i] > AppSettings.MaxFrequency))
					{
						if (!double.IsNegativeInfinity(this.DeltaSpan.Values[i]) && !(this.DeltaSpan.Values[i] < AppSettings.MinFrequency))
						{
							if (double.IsNaN(this.DeltaSpan.Values[i]))
							{
								this.DeltaSpan.Values[i] = 0.0;
							}
						}
						else
						{
							this.DeltaSpan.Values[i] = AppSettings.MinFrequency;
						}
					}
					else
					{
						this.DeltaSpan.Values[i] = AppSettings.MaxFrequency;
					}
				}
			}
		}
		/// <summary>
		/// Chooses an anchor phase from the section phase sums, then unwraps the phase of Response
		/// into GroupDelay starting from that anchor.
		/// </summary>
		public void ComputeUnwrappedPhase()
		{
			Vector phase = new Vector(SampleCount);
			// A non-negative PhaseLow anchors on FreqStep at PhaseLow; otherwise the anchor is on
			// PhaseAxis at PhaseHigh.
			if (this.PhaseLow >= 0.0)
			{
				this.Unwrapped = this.UnwrapAngles(this.PhaseAccum, 0.0);
				for (int i = 0; i < SampleCount; i++)
				{
					// An exact match takes that bin. At the first bin past PhaseLow, a value is
					// formed from bins i−1 and i; at bin 0, PhaseSelected keeps its previous
					// value.
					if (this.FreqStep.Values[i] == this.PhaseLow)
					{
						this.PhaseSelected = this.Unwrapped.Values[i];
						break;
					}
					if (this.FreqStep.Values[i] > this.PhaseLow)
					{
						if (i > 0)
						{
							double fraction = (this.PhaseLow - this.Unwrapped.Values[i - 1]) / (this.FreqStep.Values[i] - this.FreqStep.Values[i - 1]);
							this.PhaseSelected = (this.Unwrapped.Values[i] - this.Unwrapped.Values[i - 1]) * fraction + this.Unwrapped.Values[i - 1];
						}
						break;
					}
				}
			}
			else
			{
				this.Unwrapped = this.UnwrapAngles(this.PhaseAccumB, 0.0);
				// A non-negative PhaseHigh is replaced by −MinStep, the value BuildSampleGrid puts
				// in PhaseAxis bin 0, so the search below finds a match.
				if (this.PhaseHigh >= 0.0)
				{
					this.PhaseHigh = -AppSettings.MinStep;
				}
				this.PhaseSelected = 0.0;
				for (int i = 0; i < SampleCount; i++)
				{
					if (this.PhaseAxis.Values[i] == this.PhaseHigh)
					{
						this.PhaseSelected = this.Unwrapped.Values[i];
						if (this.PhaseHigh < 0.0)
						{
							// If the summed phase at bin 0 differs from its unwrapped value by at
							// least MaxPhaseSpan, the anchor moves by whole multiples of π. A gap
							// of 6.0 rad gives floor(6.0/2.967) = 2, adding 2π.
							double phaseGap = this.PhaseAccum.Values[0] - this.Unwrapped.Values[0];
							if (Math.Abs(phaseGap) >= this.MaxPhaseSpan)
							{
								double turns;
								if (phaseGap >= 0.0)
								{
									turns = Math.Floor(phaseGap / this.MaxPhaseSpan);
								}
								else
								{
									turns = -Math.Floor(Math.Abs(phaseGap) / this.MaxPhaseSpan);
								}
								this.PhaseSelected += turns * this.Pi;
							}
						}
						break;
					}
				}
			}
			// Wrapped phase of the final Response on FreqAxis.
			phase.PhaseSpectrum(this.Response);
			int negativeCount = 0;
			// FreqAxis rises from its minimum, so the negative-frequency bins come first.
			for (int j = 0; j < SampleCount; j++)
			{
				if (this.FreqAxis.Values[j] < 0.0)
				{
					negativeCount++;
				}
			}
			if (negativeCount > 0)
			{
				Vector negativePart = new Vector(negativeCount);
				Vector positivePart = new Vector(SampleCount - negativeCount);
				// Negative bins are reversed so unwrapping runs outward from the bin nearest 0 Hz,
				// starting at PhaseSelected; they are then reversed back.
				negativePart.Copy(phase, 0, 0, negativeCount);
				negativePart.Reverse();
				negativePart = this.UnwrapAngles(negativePart, this.PhaseSelected);
				positivePart.Copy(phase, negativeCount, 0, SampleCount - negativeCount);
				// Positive bins start from the first value of the unwrapped summed phase.
				Vector reference = this.UnwrapAngles(this.PhaseAccum, 0.0);
				if (positivePart.Length > 0)
				{
					positivePart = this.UnwrapAngles(positivePart, reference.Values[0]);
					negativePart.Reverse();
					this.GroupDelay.Copy(negativePart, positivePart);
				}
				else
				{
					negativePart.Reverse();
					this.GroupDelay.Copy(negativePart);
				}
			}
			else
			{
				// With no negative bins, the whole phase is unwrapped from PhaseSelected; a value
				// of 0 means no shift.
				this.GroupDelay = this.UnwrapAngles(phase, this.PhaseSelected);
			}
		}
		/// <summary>
		/// 20·log10|Response| per bin, so 0.1 gives −20 dB. −∞ and NaN become −205 dB, and +∞
		/// becomes 200 dB.
		/// </summary>
		public void ComputeLogMagnitude()
		{
			Vector decibels = 20.0 * MtxExpr.Log10(MtxExpr.Abs(this.Response));
			for (int i = 0; i < SampleCount; i++)
			{
				double value = decibels.Values[i];
				if (double.IsNegativeInfinity(value))
				{
					value = -205.0;
				}
				if (double.IsPositiveInfinity(value))
				{
					value = 200.0;
				}
				if (double.IsNaN(value))
				{
					value = -205.0;
				}
				this.LogMagnitude.Values[i] = value;
			}
		}
		/// <summary>
		/// Builds FreqStep as k·SampleRate/(2·SampleCount) for k = 0..SampleCount−1, its negation
		/// PhaseAxis, and the phasor tables for both. At 48000 Hz with 1000 bins the step is 24 Hz
		/// and the last bin is 23976 Hz.
		/// </summary>
		public void BuildSampleGrid()
		{
			double step = this.SampleRate / 2.0 / (double)SampleCount;
			this.FreqStep = MtxExpr.Ramp(SampleCount, 0.0, 1.0) * step;
			// PhaseAxis is copied before PhaseLow is inserted into FreqStep, so that insertion is
			// not mirrored.
			this.PhaseAxis.Copy(-this.FreqStep);
			// An anchor frequency replaces the first grid bin beyond it, which gives
			// ComputeUnwrappedPhase an exact match. A value of 0 or MinStep means no anchor, and
			// PhaseLow is reset to MinStep.
			if (this.PhaseLow != 0.0 && this.PhaseLow != AppSettings.MinStep)
			{
				if (this.PhaseLow > 0.0)
				{
					for (int i = 1; i < SampleCount; i++)
					{
						if (this.FreqStep.Values[i] > this.PhaseLow)
						{
							this.FreqStep.Values[i] = this.PhaseLow;
							break;
						}
					}
				}
				else
				{
					for (int i = 1; i < SampleCount; i++)
					{
						if (this.PhaseAxis.Values[i] < this.PhaseLow)
						{
							this.PhaseAxis.Values[i] = this.PhaseLow;
							break;
						}
					}
					for (int i = 1; i < SampleCount; i++)
					{
						if (this.PhaseAxis.Values[i] < this.PhaseHigh)
						{
							this.PhaseAxis.Values[i] = this.PhaseHigh;
							break;
						}
					}
				}
			}
			else
			{
				this.PhaseLow = AppSettings.MinStep;
			}
			double angleScale = 2.0 * this.Pi / this.SampleRate;
			// Bin 0 becomes ±MinStep, so no grid frequency is exactly zero.
			this.FreqStep.Values[0] = AppSettings.MinStep;
			this.AngleStep = angleScale * this.FreqStep;
			Vector phasorColumn = new Vector(SampleCount * 2);
			phasorColumn.Complex = true;
			this.PhaseAxis.Values[0] = -AppSettings.MinStep;
			this.AngleStepB = this.PhaseAxis * angleScale;
			Vector phasorColumnB = new Vector(SampleCount * 2);
			phasorColumnB.Complex = true;
			// Column FrameLength−1−i holds e^(−jωi) for every bin, the layout the dot-product
			// evaluations expect.
			for (int i = 0; i < FrameLength; i++)
			{
				phasorColumn = MtxExpr.Expj(-this.AngleStep * (double)i);
				this.PhasorDerivMatrix.SetCol(phasorColumn, 0, 0, FrameLength - 1 - i, SampleCount);
				phasorColumnB = MtxExpr.Expj(-this.AngleStepB * (double)i);
				this.PhasorSecondMatrix.SetCol(phasorColumnB, 0, 0, FrameLength - 1 - i, SampleCount);
			}
		}
		/// <summary>
		/// Builds FreqAxis = minFrequency + k·(max−min)/SampleCount, which never reaches
		/// maxFrequency, along with its angles WarpedFreq, PhasorMatrix and the angle tables. From
		/// −1000 to 1000 with 1000 bins the step is 2 and bin 500 is 0.
		/// </summary>
		public void SetFrequencyRange(double minFrequency, double maxFrequency, double sampleRate)
		{
			double step = (maxFrequency - minFrequency) / (double)SampleCount;
			this.FreqAxis = minFrequency + MtxExpr.Ramp(SampleCount, 0.0, 1.0) * step;
			double angleScale = 2.0 * this.Pi / sampleRate;
			this.WarpedFreq = angleScale * this.FreqAxis;
			bool foundZero = false;
			int i;
			// Finds the first bin, excluding the last one, that rounds to 0 at four decimals, and
			// moves it off zero.
			for (i = 0; i < SampleCount - 1; i++)
			{
				if (VectorConversion.RoundTo(this.FreqAxis.Values[i], 4.0) == 0.0)
				{
					foundZero = true;
					break;
				}
			}
			if (foundZero)
			{
				// If the next bin is already below MinStep, the zero bin becomes 1e−5. Otherwise
				// it becomes MinStep, and its angle is either MinStep·2π/sampleRate or 2π·MinStep,
				// depending on which side of the next bin's angle 2π·MinStep falls.
				if (this.FreqAxis.Values[i + 1] < AppSettings.MinStep)
				{
					this.FreqAxis.Values[i] = 1E-05;
					this.WarpedFreq.Values[i] = this.FreqAxis.Values[i] * angleScale;
				}
				else
				{
					this.FreqAxis.Values[i] = AppSettings.MinStep;
					if (this.FreqAxis.Values[i] * angleScale * sampleRate > this.WarpedFreq.Values[i + 1])
					{
						this.WarpedFreq.Values[i] = this.FreqAxis.Values[i] * angleScale;
					}
					else
					{
						this.WarpedFreq.Values[i] = this.FreqAxis.Values[i] * angleScale * sampleRate;
					}
				}
			}
			Vector phasorColumn = new Vector(SampleCount * 2);
			phasorColumn.Complex = true;
			for (int j = 0; j < FrameLength; j++)
			{
				phasorColumn = MtxExpr.Expj(-this.WarpedFreq * (double)j);
				this.PhasorMatrix.SetCol(phasorColumn, 0, 0, FrameLength - 1 - j, SampleCount);
			}
			// Runs last, so the tables read the new FreqAxis together with the FreqStep that is
			// current at this point.
			this.ComputeAngleTables();
		}
		/// <summary>
		/// Fills BasisMatrix with e^(−jω(FrameLength−1−c)) at ω = 2π·frequency/sampleRate, the same
		/// layout as PhasorMatrix; Ramp gives [FrameLength−1, …, 0]. On an exception, the previous
		/// row stays.
		/// </summary>
		public void SetPhaseShift(double frequency, double sampleRate)
		{
			try
			{
				Vector tempData = new Vector(SampleCount * 2);
				tempData.Complex = true;
				tempData = MtxExpr.Expj(-MtxExpr.Ramp(FrameLength, (double)(FrameLength - 1), -1.0) * (2.0 * this.Pi * frequency) / sampleRate);
				this.BasisMatrix.SetRow(tempData, 0);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Unwraps with period 2π, or π when AppSettings.IsLocked is set. Steps are wrapped into
		/// [−halfSpan, halfSpan], and only steps of at least halfSpan are corrected; a nonzero
		/// startValue shifts the result to begin there.
		/// </summary>
		public Vector UnwrapAngles(Vector phase, double startValue)
		{
			int length = phase.Length;
			Vector result = new Vector(length);
			Vector diff = new Vector(length - 1);
			Vector wrapped = new Vector(length - 1);
			Vector correction = new Vector(length - 1);
			double offset = 0.0;
			if (startValue != 0.0)
			{
				offset = startValue - phase.Values[0];
				result.Values[0] = offset + phase.Values[0];
			}
			else
			{
				result.Values[0] = phase.Values[0];
			}
			diff.Difference(phase, 0, 0, length - 1);
			bool isLocked = AppSettings.IsLocked;
			double halfSpan = this.Pi;
			double span = this.TwoPi;
			if (isLocked)
			{
				halfSpan = this.Pi / 2.0;
				span = this.Pi;
			}
			for (int i = 0; i <= length - 2; i++)
			{
				// C# % keeps the dividend's sign: a step of −5 gives (−5+π)%2π = −1.858, which is
				// negative, so adding π yields 1.283, equal to −5+2π.
				if ((diff.Values[i] + halfSpan) % span >= 0.0)
				{
					wrapped.Values[i] = (diff.Values[i] + halfSpan) % span - halfSpan;
				}
				else
				{
					wrapped.Values[i] = (diff.Values[i] + halfSpan) % span + halfSpan;
				}
				// A step of exactly +halfSpan would wrap to −halfSpan; keeping it positive makes
				// its correction 0.
				if (wrapped.Values[i] == -halfSpan && diff.Values[i] > 0.0)
				{
					wrapped.Values[i] = halfSpan;
				}
				correction.Values[i] = wrapped.Values[i] - diff.Values[i];
				if (Math.Abs(diff.Values[i]) < halfSpan)
				{
					correction.Values[i] = 0.0;
				}
				offset += correction.Values[i];
				result.Values[i + 1] = phase.Values[i + 1] + offset;
			}
			return result;
		}
		/// <summary>
		/// Converts in place through ref; vectors that are already complex are left untouched.
		/// </summary>
		public void EnsureComplex(ref Vector values)
		{
			if (!values.Complex)
			{
				Vector converted = new Vector(values.Length * 2);
				converted.Complex = true;
				int length = values.Length;
				for (int i = 0; i < length; i++)
				{
					converted.CValues[i] = Math387.Cplx(values.Values[i], 0.0);
				}
				values.Copy(converted);
			}
		}
		/// <summary>
		/// Expands the zeros in NumeratorPoly into NumPoly; on an exception, NumPoly keeps its
		/// previous value.
		/// </summary>
		public void ComputePolyCoefficients()
		{
			try
			{
				Polynoms.PolyCoeff(this.NumeratorPoly, NumPoly);
				this.EnsureComplex(ref NumPoly);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Computes the roots of NumPoly into NumeratorPoly for the FIR path, which has no poles,
		/// so DenominatorPoly is emptied. Returns false on an exception.
		/// </summary>
		public bool TryComputeRoots()
		{
			try
			{
				Polynoms.PolyRoots(this.NumeratorPoly, NumPoly);
				this.DenominatorPoly = new Vector(0);
			}
			catch
			{
				return false;
			}
			return true;
		}
		public bool TryComputeRootsPair()
		{
			try
			{
				Polynoms.PolyRoots(this.NumeratorPoly, NumPoly);
				Polynoms.PolyRoots(this.DenominatorPoly, DenPoly);
				// A polynomial equal to exactly [1,0,0] has its root vector replaced by a new
				// zero-filled complex vector.
				if (NumPoly.Length == 3)
				{
					if (NumPoly.CValues[0] == 1.0 && NumPoly.CValues[1] == 0.0 && NumPoly.CValues[2] == 0.0)
					{
						this.NumeratorPoly = new Vector(4);
						this.NumeratorPoly.Complex = true;
					}
				}
				if (DenPoly.Length == 3)
				{
					if (DenPoly.CValues[0] == 1.0 && DenPoly.CValues[1] == 0.0 && DenPoly.CValues[2] == 0.0)
					{
						this.DenominatorPoly = new Vector(4);
						this.DenominatorPoly.Complex = true;
					}
				}
				this.EnsureComplex(ref this.NumeratorPoly);
				this.EnsureComplex(ref this.DenominatorPoly);
			}
			catch
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Returns Length−1 complex roots; on an exception, the zero-filled vector is returned.
		/// </summary>
		public Vector ComputeRoots(Vector coefficients)
		{
			Vector roots = new Vector((coefficients.Length - 1) * 2);
			roots.Complex = true;
			try
			{
				Polynoms.PolyRoots(roots, coefficients);
				this.EnsureComplex(ref roots);
			}
			catch
			{
			}
			return roots;
		}
		/// <summary>
		/// On failure, returns the unfilled vector minus OneC. When coefficients 0 and 2 both equal
		/// HalfC, a new zero-filled complex vector is returned instead of the roots.
		/// </summary>
		public Vector ComputeQuarticRoots(Vector coefficients)
		{
			Vector roots = new Vector(4);
			roots.Complex = true;
			Vector result = new Vector(4);
			result.Complex = true;
			try
			{
				Polynoms.PolyRoots(roots, coefficients);
			}
			catch
			{
				roots -= this.OneC;
				return roots;
			}
			this.EnsureComplex(ref roots);
			result.Copy(roots, 0, 0, roots.Length);
			if (coefficients.CValues[0] == this.HalfC && coefficients.CValues[2] == this.HalfC)
			{
				result = new Vector(2);
				result.Complex = true;
			}
			return result;
		}
		/// <summary>
		/// Coefficients of (1 − r1·z⁻¹)(1 − r2·z⁻¹) = [1, −(r1+r2), r1·r2]; roots 0.5 and 0.5 give
		/// [1, −1, 0.25].
		/// </summary>
		public Vector BuildQuadraticSection(TCplx firstRoot, TCplx secondRoot)
		{
			Vector roots = new Vector(4);
			roots.Complex = true;
			roots.CValues[0] = firstRoot;
			roots.CValues[1] = secondRoot;
			Vector coefficients = new Vector(6);
			coefficients.Complex = true;
			Polynoms.PolyCoeff(roots, coefficients);
			this.EnsureComplex(ref coefficients);
			return coefficients;
		}
		/// <summary>
		/// Expands both root sets; on an exception, the polynomials keep whatever was written
		/// before it.
		/// </summary>
		public void ComputePolyPair()
		{
			try
			{
				Polynoms.PolyCoeff(this.NumeratorPoly, NumPoly);
				Polynoms.PolyCoeff(this.DenominatorPoly, DenPoly);
				this.EnsureComplex(ref NumPoly);
				this.EnsureComplex(ref DenPoly);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Expands the first AddedZeroCount entries of Numerator and the first AddedPoleCount entries of
		/// Denominator into NumPolyB and DenPolyB. On failure the previous polynomials stay.
		/// </summary>
		public void ComputePolyCoefficientsB()
		{
			Vector zeros = new Vector(AppSettings.AddedZeroCount * 2);
			Vector poles = new Vector(AppSettings.AddedPoleCount * 2);
			zeros.Complex = true;
			poles.Complex = true;
			zeros.Copy(this.Numerator, 0, 0, AppSettings.AddedZeroCount);
			poles.Copy(this.Denominator, 0, 0, AppSettings.AddedPoleCount);
			try
			{
				Polynoms.PolyCoeff(zeros, NumPolyB);
				Polynoms.PolyCoeff(poles, DenPolyB);
				this.EnsureComplex(ref NumPolyB);
				this.EnsureComplex(ref DenPolyB);
			}
			catch
			{
			}
		}
		/// <summary>
		/// Rebuilds one half-row of SosMatrix after a root entry changes. An entry's Index is a
		/// 1-based section number, so its row is Index−1. The partner root is the neighbouring
		/// entry with the same Index, with the following entry taking priority, or HalfC when there
		/// is none. Poles fill columns 3–5 and zeros columns 0–2.
		/// </summary>
		public void BuildSectionMatrix()
		{
			int trigger = AppSettings.SelectedRootIndex;
			if (trigger == -1)
			{
				return;
			}
			// Returns unless both the pole entry and the zero entry at this position belong to a
			// section.
			if (!(AppSettings.PoleEntries[trigger].Index != 0 && AppSettings.ZeroEntries[trigger].Index != 0))
			{
				return;
			}
			TCplx partner = this.HalfC;
			if (AppSettings.SelectedIsPole)
			{
				int section = AppSettings.PoleEntries[trigger].Index;
				TCplx root = AppSettings.PoleEntries[trigger].Value;
				if (trigger > 0)
				{
					if (AppSettings.PoleEntries[trigger - 1].Index == section)
					{
						partner = AppSettings.PoleEntries[trigger - 1].Value;
					}
				}
				// trigger+1 is read without a bound check, so the entry arrays need one element
				// past SelectedRootIndex.
				if (AppSettings.PoleEntries[trigger + 1].Index == section)
				{
					partner = AppSettings.PoleEntries[trigger + 1].Value;
				}
				Vector row = this.BuildQuadraticSection(root, partner);
				SosMatrix.SetRow(row, 0, section - 1, 3, 3);
			}
			else
			{
				int section = AppSettings.ZeroEntries[trigger].Index;
				TCplx root = AppSettings.ZeroEntries[trigger].Value;
				if (trigger > 0)
				{
					if (AppSettings.ZeroEntries[trigger - 1].Index == section)
					{
						partner = AppSettings.ZeroEntries[trigger - 1].Value;
					}
				}
				if (AppSettings.ZeroEntries[trigger + 1].Index == section)
				{
					partner = AppSettings.ZeroEntries[trigger + 1].Value;
				}
				Vector row = this.BuildQuadraticSection(root, partner);
				SosMatrix.SetRow(row, 0, section - 1, 0, 3);
			}
		}
		/// <summary>
		/// Clears AppSettings.IsStable (stable) if any root of the polynomial has magnitude 1 or
		/// more after rounding to 4 decimals.
		/// </summary>
		public void CheckRootMagnitudes(Vector coefficients)
		{
			// A polynomial with n coefficients has n−1 roots; a magnitude of 0.99996 rounds to 1.0
			// and counts as unstable.
			int length = coefficients.Length;
			Vector roots = new Vector(2 * (length - 1));
			roots.Complex = true;
			Polynoms.PolyRoots(roots, coefficients);
			this.EnsureComplex(ref roots);
			for (int i = 0; i < roots.Length; i++)
			{
				if (VectorConversion.RoundTo(Math387.CAbs(roots.CValues[i]), 4.0) >= 1.0)
				{
					AppSettings.IsStable = false;
					break;
				}
			}
		}
		/// <summary>
		/// Sets IsStable, then clears it if any of the first DesignPoleCount root entries, or their
		/// tertiary twins in mode 2, has magnitude 1 or more at 4 decimals.
		/// </summary>
		public void CheckStability()
		{
			// Runs only for the same title that selects the IIR design in DesignFilter.
			if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
			{
				AppSettings.IsStable = true;
				if (AppSettings.DesignPoleCount > 0)
				{
					for (int i = 0; i < AppSettings.DesignPoleCount; i++)
					{
						if (VectorConversion.RoundTo(Math387.CAbs(AppSettings.PoleEntries[i].Value), 4.0) >= 1.0)
						{
							AppSettings.IsStable = false;
							break;
						}
						if (FixedPointMath.QuantizationSettings.Mode == 2)
						{
							if (VectorConversion.RoundTo(Math387.CAbs(AppSettings.TertiaryEntries[i].Value), 4.0) >= 1.0)
							{
								AppSettings.IsStable = false;
								break;
							}
						}
					}
				}
			}
			this.CheckAdditionalRoots();
		}
		/// <summary>
		/// Added poles follow the designed ones in PoleEntries, so indices DesignPoleCount up to
		/// DesignPoleCount+AddedPoleCount−1 are checked; this can only clear IsStable, never set
		/// it.
		/// </summary>
		private void CheckAdditionalRoots()
		{
			if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
			{
				if (AppSettings.AddedPoleCount > 0)
				{
					for (int i = AppSettings.DesignPoleCount; i < AppSettings.DesignPoleCount + AppSettings.AddedPoleCount; i++)
					{
						if (VectorConversion.RoundTo(Math387.CAbs(AppSettings.PoleEntries[i].Value), 4.0) >= 1.0)
						{
							AppSettings.IsStable = false;
							break;
						}
						if (FixedPointMath.QuantizationSettings.Mode == 2)
						{
							if (VectorConversion.RoundTo(Math387.CAbs(AppSettings.TertiaryEntries[i].Value), 4.0) >= 1.0)
							{
								AppSettings.IsStable = false;
								break;
							}
						}
					}
				}
			}
		}
		/// <summary>
		/// Caps the requested order and records it. For the IIR title the cap is RefreshInterval,
		/// halved for bandpass and bandstop (20 gives 10), stored in CurrentIndex. For the Remez
		/// title the cap is HistoryLength, stored in SelectedIndex. A PendingIndex other than −1
		/// then replaces the order without any cap.
		/// </summary>
		public void ClampFilterOrder(ref int order)
		{
			if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
			{
				AppSettings.CurrentIndex = order;
				int divisor = 1;
				if (FilterSettings.FilterKind == TFilterType.ftBandpass || FilterSettings.FilterKind == TFilterType.ftBandstop)
				{
					divisor = 2;
				}
				if (order > AppSettings.RefreshInterval / divisor)
				{
					AppSettings.CurrentIndex = AppSettings.RefreshInterval / divisor;
					order = AppSettings.RefreshInterval / divisor;
				}
				if (AppSettings.PendingIndex != -1)
				{
					order = AppSettings.PendingIndex;
				}
			}
			if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
			{
				AppSettings.SelectedIndex = order;
				if (order > AppSettings.HistoryLength)
				{
					AppSettings.SelectedIndex = AppSettings.HistoryLength;
					order = AppSettings.HistoryLength;
				}
				if (AppSettings.PendingIndex != -1)
				{
					order = AppSettings.PendingIndex;
				}
			}
		}
		/// <summary>
		/// Entry point that designs the filter from FilterSettings. Afterwards DesignFailed is true
		/// when the design failed or produced values outside the finite range.
		/// </summary>
		public void DesignFilter()
		{
			AppSettings.ShowGridLines = true;
			AppSettings.SelectedRootIndex = 0;
			AppSettings.SelectedIsPole = false;
			AppSettings.IsStable = true;
			// Ws holds one value per band edge, two for bandpass and bandstop.
			int bandCount = 1;
			if (FilterSettings.FilterKind == TFilterType.ftBandpass || FilterSettings.FilterKind == TFilterType.ftBandstop)
			{
				bandCount = 2;
			}
			double[] Ws = new double[bandCount];
			// IIR branch: one of the four shape names selects the order estimate and the design,
			// which fills NumeratorPoly and DenominatorPoly with zeros and poles and sets Gain.
			// When no name matches, the previous roots are used.
			if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2500))
			{
				try
				{
					if (FilterSettings.ShapeName == EncodedStringTable.ReadPrefixedString(37281))
					{
						FilterOrder = IIRFilters.ButterOrder(FilterSettings.EdgeFrequencies, FilterSettings.PassbandRipple, FilterSettings.StopbandAttenuation, FilterSettings.FilterKind, ref Ws, false);
						this.ClampFilterOrder(ref FilterOrder);
						IIRFilters.ButterFilter(FilterOrder, Ws, FilterSettings.FilterKind, false, this.NumeratorPoly, this.DenominatorPoly, out Gain, 0);
					}
					if (FilterSettings.ShapeName == EncodedStringTable.ReadPrefixedString(37304))
					{
						FilterOrder = IIRFilters.ChebyshevIOrder(FilterSettings.EdgeFrequencies, FilterSettings.PassbandRipple, FilterSettings.StopbandAttenuation, FilterSettings.FilterKind, ref Ws, false);
						this.ClampFilterOrder(ref FilterOrder);
						IIRFilters.ChebyshevIFilter(FilterOrder, FilterSettings.PassbandRipple, Ws, FilterSettings.FilterKind, false, this.NumeratorPoly, this.DenominatorPoly, out Gain, 0);
					}
					if (FilterSettings.ShapeName == EncodedStringTable.ReadPrefixedString(37337))
					{
						FilterOrder = IIRFilters.ChebyshevIIOrder(FilterSettings.EdgeFrequencies, FilterSettings.PassbandRipple, FilterSettings.StopbandAttenuation, FilterSettings.FilterKind, ref Ws, false);
						this.ClampFilterOrder(ref FilterOrder);
						IIRFilters.ChebyshevIIFilter(FilterOrder, FilterSettings.StopbandAttenuation, Ws, FilterSettings.FilterKind, false, this.NumeratorPoly, this.DenominatorPoly, out Gain, 0);
					}
					if (FilterSettings.ShapeName == EncodedStringTable.ReadPrefixedString(37372))
					{
						FilterOrder = IIRFilters.EllipticOrder(FilterSettings.EdgeFrequencies, FilterSettings.PassbandRipple, FilterSettings.StopbandAttenuation, FilterSettings.FilterKind, ref Ws, false);
						this.ClampFilterOrder(ref FilterOrder);
						IIRFilters.EllipticFilter(FilterOrder, FilterSettings.PassbandRipple, FilterSettings.StopbandAttenuation, Ws, FilterSettings.FilterKind, false, this.NumeratorPoly, this.DenominatorPoly, ref Gain, 0);
					}
					this.EnsureComplex(ref this.NumeratorPoly);
					this.EnsureComplex(ref this.DenominatorPoly);
					// Non-finite roots, NormB or Gain mark the design as failed without touching
					// the sections.
					if (this.HasFiniteCoefficients())
					{
						// Both root lists are reordered into real roots first, then conjugate
						// pairs, before section pairing.
						this.ConcatPhasorColumns(ref this.DenominatorPoly);
						this.ConcatPhasorColumns(ref this.NumeratorPoly);
						BaseGain = Gain;
						// IsEnabled selects the cascaded-section response. Otherwise the sections
						// are still built into SosMatrix, but the chart data come from the
						// direct-form polynomials.
						if (FilterSettings.IsEnabled)
						{
							this.BuildSecondOrderSections(false, true);
						}
						else
						{
							this.BuildSecondOrderSections(false, false);
							this.DesignPolynomialFilter(true);
						}
						AppSettings.DesignFailed = false;
					}
					else
					{
						AppSettings.DesignFailed = true;
					}
				}
				catch
				{
					AppSettings.DesignFailed = true;
				}
			}
			// Remez branch for an FIR filter.
			if (FilterSettings.Title == EncodedStringTable.ReadPrefixedString(2636))
			{
				Vector weights = new Vector(0);
				double[] bandEdges = new double[AppSettings.BandEdgeCount];
				double[] bandGains = new double[AppSettings.BandEdgeCount / 2];
				double[] bandDeviations = new double[AppSettings.BandEdgeCount / 2];
				// Band edges are scaled so that half the sampling rate maps to 1; at 48000 Hz and
				// InputScale 1, an edge of 12000 Hz becomes 0.5.
				double edgeScale = 2.0 / (this.SampleRate * AppSettings.InputScale);
				for (int i = 0; i < AppSettings.BandEdgeCount; i++)
				{
					bandEdges[i] = edgeScale * AppSettings.BandTable[i, 0];
				}
				for (int i = 0; i < AppSettings.BandEdgeCount / 2; i++)
				{
					// Gains come from the dB values on even rows. The deviation is 0.01 unless the
					// gain is smaller; for example, −60 dB gives 0.001 for both.
					bandGains[i] = Math.Pow(10.0, AppSettings.BandTable[i * 2, 1] / 20.0);
					bandDeviations[i] = 0.01;
					if (bandGains[i] < 0.01)
					{
						bandDeviations[i] = bandGains[i];
					}
				}
				OptimalFir.GridDensity = AppSettings.FontSize;
				try
				{
					// Needs at least three bands, because bands 1 and 2 are reduced here.
					if (FilterSettings.RemezKind == TRemezType.BandpassFirstType)
					{
						bandGains[1] /= 5.0;
						bandGains[2] /= 10.0;
					}
					// RemezLength returns a length, so the order is one less.
					FilterOrder = OptimalFir.RemezLength(bandEdges, bandGains, bandDeviations, weights, 2.0) - 1;
					this.ClampFilterOrder(ref FilterOrder);
					this.firTaps.Size(FilterOrder + 1);
					double deviation;
					OptimalFir.remez(this.firTaps, bandEdges, bandGains, (double[])weights, FilterSettings.RemezKind, out deviation, 2.0, false);
					NumPoly.Size(FilterOrder + 1);
					NumPoly = this.ToComplex(this.firTaps);
					if (VectorConversion.ValidateVector())
					{
						AppSettings.DesignFailed = false;
						this.TryComputeRoots();
						this.ConcatPhasorColumns(ref this.NumeratorPoly);
						Gain = 1.0;
						// The response uses Gain 1 and the taps as they are; BaseGain takes the
						// first tap, so a first tap of exactly 1 makes the BaseGain scaling in
						// DesignSectionResponse a multiply by 1.
						BaseGain = NumPoly.CValues[0].Re;
						this.DesignSectionResponse(true);
					}
					else
					{
						AppSettings.DesignFailed = true;
					}
				}
				catch
				{
					AppSettings.DesignFailed = true;
				}
			}
		}
		/// <summary>
		/// True only when every root, NormB and Gain pass IsFiniteInRange; NormB is the value left
		/// by the previous normalization.
		/// </summary>
		private bool HasFiniteCoefficients()
		{
			for (int i = 0; i < this.NumeratorPoly.Length; i++)
			{
				TCplx root = this.NumeratorPoly.CValues[i];
				if (!VectorConversion.IsFiniteInRange(root.Re, root.Im))
				{
					return false;
				}
			}
			for (int i = 0; i < this.DenominatorPoly.Length; i++)
			{
				TCplx root = this.DenominatorPoly.CValues[i];
				if (!VectorConversion.IsFiniteInRange(root.Re, root.Im))
				{
					return false;
				}
			}
			if (!VectorConversion.IsFiniteInRange(NormB, 0.0))
			{
				return false;
			}
			if (!VectorConversion.IsFiniteInRange(Gain, 0.0))
			{
				return false;
			}
			return true;
		}
	}
}
