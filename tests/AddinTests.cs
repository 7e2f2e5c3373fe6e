/*
 * Drives the add-in classes directly, as the host would: it sets public fields and the values
 * GetParam returns, calls CalculateMatrix and UpdateStresses with 1×4 rows, and compares against
 * hand-worked numbers. The linear elastic model serves as the reference for the von Mises elastic
 * step. The stress invariant routine checks that a plastic step ends on the yield surface.
 */
using System;
using Gsi;
using Xunit;

public class AddinTests
{
    /// <summary>
    /// Builds a 1×4 row, used for strains and for stresses in the order x, y, z, xy shear.
    /// </summary>
    static Matrix Row(double a, double b, double c, double d)
    {
        Matrix m = Matrix.Zero(1, 4);
        m[0, 0] = a; m[0, 1] = b; m[0, 2] = c; m[0, 3] = d;
        return m;
    }

    /// <summary>
    /// Assert.Equal with a digit count rounds both values to that many decimals before comparing.
    /// </summary>
    static void Near(double[] expected, double[] actual, int digits)
    {
        Assert.Equal(expected.Length, actual.Length);
        for (int i = 0; i < expected.Length; i++)
            Assert.Equal(expected[i], actual[i], digits);
    }

    /// <summary>
    /// Copies the matrix into a double[,] so xUnit can compare it entry by entry.
    /// </summary>
    static double[,] Entries(Matrix m)
    {
        var e = new double[4, 4];
        for (int i = 0; i < 4; i++)
            for (int j = 0; j < 4; j++)
                e[i, j] = m[i, j];
        return e;
    }

    [Fact]
    public void LinearElasticFillsStiffnessAndAddsIncrementToHostStresses()
    {
        var model = new Linear_Elastic_Model { E_Modulus = 1000, Poisson_Ratio = 0.25 };
        Matrix mCee = Matrix.Zero(4, 4);
        model.CalculateMatrix(mCee);
        // With E=1000 and ν=0.25, E/((1+ν)(1−2ν)) = 1600. That gives a diagonal of 1600·0.75 =
        // 1200, an off-diagonal of 1600·0.25 = 400, and a shear modulus of E/(2(1+ν)) = 400.
        Assert.Equal(new double[,] { { 1200, 400, 400, 0 }, { 400, 1200, 400, 0 }, { 400, 400, 1200, 0 }, { 0, 0, 0, 400 } }, Entries(mCee));

        model.SetParam(DataParamType.Stress_xx, -10);
        model.SetParam(DataParamType.Shear_xy, 3);
        var s = new Stresses { voidRatio = 0.7 };
        // The increments are 1200·-0.01 = -12, 400·-0.01 = -4 twice, and 400·0.002 = 0.8. Added to
        // the host's -10 and 3, they give -22, -4, -4 and 3.8. The void ratio passed in as 0.7 is
        // expected back as 0.
        model.UpdateStresses(Row(-0.01, 0, 0, 0.002), ref s);
        Near(new[] { -22.0, -4, -4, 3.8, 0 }, new[] { s.x, s.y, s.z, s.xyShear, s.voidRatio }, 9);
    }

    static Von_Mises_Model VonMises(int iConstitModel)
    {
        // The flag iConstitModel is read through GetParam, so it is set with SetParam rather than
        // as a field.
        var model = new Von_Mises_Model { Cu = 20, E = 10000, Poisson = 0.3 };
        model.SetParam(DataParamType.iConstitModel, iConstitModel);
        return model;
    }

    [Fact]
    public void VonMisesElasticStepEqualsLinearElastic()
    {
        var model = VonMises(2);
        var linear = new Linear_Elastic_Model { E_Modulus = 10000, Poisson_Ratio = 0.3 };
        foreach (Function f in new Function[] { model, linear })
        {
            f.SetParam(DataParamType.Stress_xx, -10);
            f.SetParam(DataParamType.Stress_yy, -5);
        }
        // The pore pressure, which CalculateMatrix reads from HardMat, leaves shear alone.
        model.SetParam(DataParamType.HardMat, -10);
        model.CalculateMatrix(Matrix.Zero(4, 4));
        var s = new Stresses();
        var expected = new Stresses();
        model.UpdateStresses(Row(-0.001, 0, 0.0005, 0.0002), ref s);
        linear.UpdateStresses(Row(-0.001, 0, 0.0005, 0.0002), ref expected);
        Near(new[] { expected.x, expected.y, expected.z, expected.xyShear }, new[] { s.x, s.y, s.z, s.xyShear }, 9);

        // After an elastic step the tangent stays elastic.
        Matrix mCee = Matrix.Zero(4, 4);
        Matrix mElastic = Matrix.Zero(4, 4);
        model.CalculateMatrix(mCee);
        linear.CalculateMatrix(mElastic);
        Assert.Equal(Entries(mElastic), Entries(mCee));
    }

    [Fact]
    public void VonMisesPlasticStepEndsOnYieldSurfaceAndReducesTangentInPlace()
    {
        foreach (int iConstitModel in new[] { 1, 2 })
        {
            var model = VonMises(iConstitModel);
            var s = new Stresses();
            // The elastic trial σx is about 13461.5·-0.01 = -134.6. That is far past the yield
            // value √(3J2) = √3·20 ≈ 34.64, so the update must bring the stresses back to the
            // surface, within ±0.1.
            model.UpdateStresses(Row(-0.01, 0, 0, 0.001), ref s);
            double J2, J3, theta, mean;
            Matrix dev;
            Common_Functions.CalcStressInvariants(Row(s.x, s.y, s.z, s.xyShear), out dev, out J2, out J3, out theta, out mean);
            Assert.InRange(Math.Sqrt(3 * J2), Math.Sqrt(3) * 20 - 0.1, Math.Sqrt(3) * 20 + 0.1);

            // The host hands the new stresses back before it asks for the tangent.
            model.SetParam(DataParamType.Stress_xx, s.x);
            model.SetParam(DataParamType.Stress_yy, s.y);
            model.SetParam(DataParamType.Stress_zz, s.z);
            model.SetParam(DataParamType.Shear_xy, s.xyShear);

            Matrix mCee = Matrix.Zero(4, 4);
            Matrix mElastic = Matrix.Zero(4, 4);
            model.CalculateMatrix(mCee);
            Common_Functions.CalcElasticCee(10000, 0.3, mElastic);
            // With flag 1 the tangent stays elastic after yield. With flag 2 its first entry must
            // drop by more than 1000.
            if (iConstitModel == 1)
                Assert.Equal(Entries(mElastic), Entries(mCee));
            else
                // Perfect plasticity: the tangent is singular along the flow direction, leaving the
                // bulk modulus for a uniaxial deviatoric state.
                Assert.True(mCee[0, 0] < mElastic[0, 0] - 1000, "tangent not reduced: " + mCee[0, 0]);
        }
    }

    [Fact]
    public void StressInvariantsOfTheCommentsExample()
    {
        double J2, J3, theta, mean;
        Matrix dev;
        // The mean is -200/3 = -66.667 and the deviators are -33.333, 16.667 and 16.667. Then J2 =
        // ½(1111.1+277.8+277.8) = 833.33 and J3 = -33.333·16.667·16.667 = -9259.26.
        Common_Functions.CalcStressInvariants(Row(-100, -50, -50, 0), out dev, out J2, out J3, out theta, out mean);
        Assert.InRange(J2, 833.3, 833.4);
        Assert.Equal(-66.667, mean, 3);
        Assert.Equal(-9259.26, J3, 2);
        Assert.Equal(Math.PI / 6, theta, 2);
        Near(new[] { -33.333, 16.667, 16.667, 0 }, new[] { dev[0, 0], dev[0, 1], dev[0, 2], dev[0, 3] }, 3);

        // The shear entry keeps the raw shear; a hydrostatic state has no Lode angle and gives 0.
        Common_Functions.CalcStressInvariants(Row(-30, -30, -30, 5), out dev, out J2, out J3, out theta, out mean);
        Assert.Equal(5, dev[0, 3]);
        // The deviatoric normals are all zero here, so J2 is just the shear squared, 5² = 25.
        Assert.Equal(25, J2, 9);
        Common_Functions.CalcStressInvariants(Row(-30, -30, -30, 0), out dev, out J2, out J3, out theta, out mean);
        // A hydrostatic state has J2 = 0, and θ is expected as 0.
        Assert.Equal(0, theta);
    }

    [Fact]
    public void PaFixCapturesDummyAOnlyWhenBothFlagsReadOne()
    {
        // Calculate returns 0 until both iConstitModel and iUD read 1, and then returns DummyA
        // (7). Later changes to iUD and DummyA leave 7 in place, so the value is kept from that
        // first time.
        var f = new Pa_Fix_as_Pinitial();
        f.SetParam(DataParamType.DummyA, 7);
        Assert.Equal(0, f.Calculate(3));
        f.SetParam(DataParamType.iConstitModel, 1);
        Assert.Equal(0, f.Calculate(3));
        f.SetParam(DataParamType.iUD, 1);
        Assert.Equal(7, f.Calculate(3));
        f.SetParam(DataParamType.iUD, 0);
        f.SetParam(DataParamType.DummyA, 9);
        Assert.Equal(7, f.Calculate(3));
    }

    [Fact]
    public void SineCurveUsesPhaseAndWavelength()
    {
        // The expected values imply a phase of 0.5 and a step of 2π/4 = π/2 per unit, because
        // sin(0.5+π/2) = cos(0.5). The amplitude follows Maximum_Amplitude, which is 2.
        var f = new SineCurve { Initial_Amplitude = 1, Maximum_Amplitude = 2, Wavelength = 4 };
        Assert.Equal(2 * Math.Sin(0.5), f.Calculate(0), 6);
        Assert.Equal(2 * Math.Cos(0.5), f.Calculate(1), 6);
    }

    [Fact]
    public void VanGenuchtenWaterContent()
    {
        var f = new Van_Genuchten_VWC();
        // These values come from the default parameters: 0.368 at -10 and 0.5 at 0.
        Assert.Equal(0.368, f.Calculate(-10), 3);
        Assert.Equal(0.5, f.Calculate(0));
    }

    [Fact]
    public void VanGenuchtenUnsaturatedConductivity()
    {
        Assert.Equal(0.072138, My_General_Functions.Van_G_K_Unsat(-10, 0.1, 2, 0.5, 1), 6);
        // At zero the result equals the last argument exactly.
        Assert.Equal(3e-5, My_General_Functions.Van_G_K_Unsat(0, 0.1, 2, 0.5, 3e-5));
    }
}
