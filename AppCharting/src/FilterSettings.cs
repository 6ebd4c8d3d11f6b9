/*
 * Holds one set of filter-design parameters as static fields. Every FilterSettings value therefore
 * shares the same data, and any code can read or overwrite it without making an instance.
 */
using System.ComponentModel;
using System.Windows.Forms;
using Dew.Math;
using Dew.Math.Units;
using Dew.Math.Interop;
using Dew.Math.Forms;
using Dew.Math.Controls;
using Dew.Math.Tools;
using Dew.Signal;
using Dew.Signal.Audio;

namespace App.Charting
{
    public struct FilterSettings
    {
        public static string Title;

        public static bool IsEnabled;

        public static string ShapeName;

        public static TFilterType FilterKind;

        public static TRemezType RemezKind;

        public static double StopbandAttenuation;

        public static double PassbandRipple;

        public static double[] EdgeFrequencies;

        public static string Description;
    }
}
