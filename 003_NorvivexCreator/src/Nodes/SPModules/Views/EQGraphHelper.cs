/*
 * Computes one equalizer band's gain in decibels at each frequency in an array. CalculateGraph
 * first derives intermediate terms at a fixed 48000 Hz sample rate, then six polynomial
 * coefficients, then evaluates both polynomials at each requested frequency.
 */
using System;

namespace Norvivex.Creator.Nodes.SPModules.Views
{
    static class EQGraphHelper
    {
        /// <summary>
        /// Entry j of the result is the gain at freqs[j]. A band or cut value with no case below
        /// leaves every coefficient zero, so each entry comes out NaN.
        /// </summary>
        public static double[] CalculateGraph(ParametricEQ.BandType bandType, double bandFreq, double bandQ, double bandGain, ParametricEQ.CutType bandCut, double[] freqs)
        {
            int arrayLength = freqs.Length;
            double[] results = new double[arrayLength];

            double a = 0;
            double w0 = 0;
            double cw0 = 0;
            double sw0 = 0;
            double alpha = 0;
            double beta = 0;

            switch (bandType)
            {
                case ParametricEQ.BandType.PEQ:
                case ParametricEQ.BandType.HighShelf:
                case ParametricEQ.BandType.LowShelf:
                case ParametricEQ.BandType.Notch:
                    // As Q grows, kc approaches k, so d grows and alpha shrinks, which narrows the
                    // curve.
                    var k = Math.Tan(Math.PI * bandFreq / 48000);
                    var kc = Math.Tan((Math.PI / 2) * bandFreq / 48000 * (Math.Sqrt(1 / bandQ / bandQ + 4) - 1 / bandQ));
                    var kk = (k * k) / kc;
                    var d = k / (kk - kc);
                    // a is 10^(gain/40). For example, 6 dB gives a ≈ 1.413, and 0 dB gives a = 1.
                    a = Math.Pow(10, 0.025 * bandGain);
                    w0 = 2* Math.PI * bandFreq / 48000;
                    sw0 = Math.Sin(w0);
                    cw0 = Math.Cos(w0);
                    alpha = sw0 / (2 * d);
                    // This reduces to the square root of 2a, which only the shelf cases use.
                    beta = Math.Sqrt((a * a + 1 - (a - 1) * (a - 1)));
                    break;
                case ParametricEQ.BandType.LowPass:
                case ParametricEQ.BandType.HighPass:
                    // The pass cases reuse w0 to hold the warped value tan(π·f/48000).
                    w0 = Math.Tan(Math.PI*bandFreq/48000);
                    break;
            }

            double b0 = 0;
            double b1 = 0;
            double b2 = 0;
            double a0 = 0;
            double a1 = 0;
            double a2 = 0;

            switch(bandType)
            {
                case ParametricEQ.BandType.PEQ:
                    // The a coefficients feed F, the numerator of the final ratio, and the b
                    // coefficients feed W, the denominator. At 0 dB gain, a = 1 makes both sets
                    // equal, so the curve is flat.
                    b0 = 1 + alpha / a;
                    b1 = -2 * cw0;
                    b2 = 1 - alpha / a;
                    a0 = 1 + alpha * a;
                    a1 = -2 * cw0;
                    a2 = 1 - alpha * a;
                    break;
                case ParametricEQ.BandType.HighShelf:
                    b0 = a + 1 - (a - 1) * cw0 + beta * sw0;
                    b1 = 2 * (a - 1 - (a + 1) * cw0);
                    b2 = a + 1 - (a - 1) * cw0 - beta * sw0;
                    a0 = a * (a + 1 + (a - 1) * cw0 + beta * sw0);
                    a1 = -2 * a * (a - 1 + (a + 1) * cw0);
                    a2 = a * (a + 1 + (a - 1) * cw0 - beta * sw0);
                    break;
                case ParametricEQ.BandType.LowShelf:
                    b0 = a + 1 + (a - 1) * cw0 + beta * sw0;
                    b1 = -2 * (a - 1 + (a + 1) * cw0);
                    b2 = a + 1 + (a - 1) * cw0 - beta * sw0;
                    a0 = a * (a + 1 - (a - 1) * cw0 + beta * sw0);
                    a1 = 2 * a * (a - 1 - (a + 1) * cw0);
                    a2 = a * (a + 1 - (a - 1) * cw0 - beta * sw0);
                    break;
                case ParametricEQ.BandType.Notch:
                    b0 = 1 + alpha;
                    b1 = -2* cw0;
                    b2 = 1 - alpha;
                    // This a set is zero exactly at bandFreq, so a freqs entry equal to bandFreq
                    // gives F = 0 and a result of negative infinity.
                    a0 = 1;
                    a1 = -2* cw0;
                    a2 = 1;
                    break;
                case ParametricEQ.BandType.LowPass:
                    switch(bandCut)
                    {
                        case ParametricEQ.CutType._6dBOct:
                            // First-order cases leave b2 and a2 at zero. At 0 Hz, F = 2w0 and W =
                            // (1 + w0) + (w0 − 1) = 2w0, which gives 0 dB.
                            b0 = 1 + w0;
                            b1 = w0 - 1;
                            a0 = w0;
                            a1 = w0;
                            break;
                        case ParametricEQ.CutType._12dBOct:
                            // At 0 Hz both sets sum to 4w0², which gives 0 dB. At 24000 Hz the a
                            // set sums to zero.
                            b0 = 1 + Math.Sqrt(2) * w0 + w0 * w0;
                            b1 = 2 * w0 * w0 - 2;
                            b2 = 1 - Math.Sqrt(2) * w0 + w0 * w0;
                            a0 = w0 * w0;
                            a1 = 2 * a0;
                            a2 = a0;
                            break;
                    }
                    break;
                case ParametricEQ.BandType.HighPass:
                    switch(bandCut)
                    {
                        case ParametricEQ.CutType._6dBOct:
                            b0 = 1 + w0;
                            b1 = w0 - 1;
                            // The a set is zero at 0 Hz. At 24000 Hz, F = 2 and W = (1 + w0) − (w0
                            // − 1) = 2, which gives 0 dB.
                            a0 = 1;
                            a1 = -1;
                            break;
                        case ParametricEQ.CutType._12dBOct:
                            b0 = 1 + Math.Sqrt(2) * w0 + w0 * w0;
                            b1 = 2 * w0 * w0 - 2;
                            b2 = 1 - Math.Sqrt(2) * w0 + w0 * w0;
                            a0 = 1;
                            a1 = -2;
                            a2 = 1;
                            break;
                    }
                    break;
            }

            for (int j=0; j < arrayLength; j++)
            {
                // Because the coefficients are real, the response mirrors about 24000 Hz.
                double wNorm = 2 * Math.PI * freqs[j] / 48000;
                double cwNorm = Math.Cos(wNorm);
                double c2wNorm = Math.Cos(2 * wNorm);
                double swNorm = Math.Sin(wNorm);
                double s2wNorm = Math.Sin(2 * wNorm);

                double w_real; double w_imag; double f_real; double f_imag;

                // The two-term form is used only for first-order cuts. Every other band takes the
                // three-term path, whatever bandCut holds.
                if ((bandType == ParametricEQ.BandType.HighPass || bandType == ParametricEQ.BandType.LowPass) && bandCut == ParametricEQ.CutType._6dBOct)
                {
                    w_real = b0 + b1 * cwNorm;
                    w_imag = b1 * swNorm;
                    f_real = a0 + a1 * cwNorm;
                    f_imag = a1 * swNorm;
                }
                else
                {
                    w_real = b0 + b1 * cwNorm + b2 * c2wNorm;
                    w_imag = b1 * swNorm + b2 * s2wNorm;
                    f_real = a0 + a1 * cwNorm + a2 * c2wNorm;
                    f_imag = a1 * swNorm + a2 * s2wNorm;
                }

                // Each magnitude is the length of c0 + c1·e^{jω} + c2·e^{2jω}.
                double W = Math.Sqrt(w_real*w_real + w_imag*w_imag);
                double F = Math.Sqrt(f_real*f_real + f_imag*f_imag);

                results[j] = 20*Math.Log10(F / W);
            }

            return results;
        }

    }
}
