/*
 * Elastic-perfectly plastic Von Mises model with undrained strength Cu. UpdateStresses forms an
 * elastic trial stress and finds the fraction of the increment lying beyond the yield surface. It
 * applies that fraction in 20 sub-steps, each removing the plastic part along the flow direction.
 * CalculateMatrix returns the elastic stiffness, reduced to an elastoplastic tangent when
 * iConstitModel exceeds 1 and the previous update yielded. The two methods share fLastYield, set
 * by UpdateStresses, and PWP, set by CalculateMatrix, so UpdateStresses uses whatever PWP the last
 * CalculateMatrix call stored.
 */
using System;
using Gsi;

public class Von_Mises_Model : Function
{
    // ---------------------------------------------------------------------
    // Define new variables that can be updated by the functions
    // The C# variables are converted to PLAXIS variables while saving
    // Check Plaxis Add-in manual for more details

    public double Cu;
    public double E;
    public double Poisson;

    /// <summary>
    /// fLastYield is 1 after a plastic update and 0 after an elastic one, and it starts at 0.
    /// </summary>
    double fLastYield;
    /// <summary>
    /// PWP is assigned only in CalculateMatrix, from the HardMat parameter.
    /// </summary>
    double PWP;

    public void Von_mises_Yield(Matrix mStresses, out double fYield)
    {
        // Calculates the yield function
        // fYield = sqrt(3 * J2) - sqrt (3) * Su.
        // This is an alternative version where no gradients are provided
        Matrix mDevStress = Matrix.Zero(1,4);
        double J2, J3, th, sig_m;
        Common_Functions.CalcStressInvariants(mStresses, out mDevStress, out J2, out J3, out th, out sig_m);
        // The variable q holds sqrt(3*J2), so yield occurs when sqrt(J2) reaches Cu. Example:
        // sqrt(3*J2)=50 and Cu=20 give 50-34.64=15.36, which is yielding.
        double q = Math.Pow((3 * J2), 0.5);
        fYield = q - Math.Pow(3.0, 0.5) * Cu;

    }

    public void Von_mises_PlasticFlow(Matrix mStresses, out Matrix mPlasticFlow)
    {
        // Calculates the plastic flow direction = m = dq/dsigma
        double J2, J3, th, sig_m, a;
        Matrix m = Matrix.Zero(1, 4);
        Common_Functions.CalcStressInvariants(mStresses, out m, out J2, out J3, out th, out sig_m);
        // Normal deviatoric entries are the derivatives of J2, so scaling by 0.5/sqrt(J2) gives
        // the derivative of sqrt(J2).
        a = 0.5 / Math.Pow(J2, 0.5);
        m *= a;

        // J2 contains tau_xy squared once, so its derivative with respect to shear is 2*tau, not
        // tau.
        m[0, 3] *= 2;

        a = Math.Pow(3.0, 0.5);
        // Multiplying by sqrt(3) turns the derivative of sqrt(J2) into the derivative of
        // sqrt(3*J2).
        mPlasticFlow = m * a;
    }

    public void CalculateMatrix(Matrix mCee)
    {
        Common_Functions.CalcElasticCee(E, Poisson, mCee);

        // Define the Plaxis analysis phase type: 1= small 2=large
        int PlasticExplicit = (int)GetParam(DataParamType.iConstitModel);
        //  The function GetParam can be used to get the value 
        //  of an input parameter
        PWP = GetParam(DataParamType.HardMat);
        // Normal stresses become effective by subtracting PWP, and shear is left unchanged.
        double fSxx = GetParam(DataParamType.Stress_xx) - PWP;
        double fSyy = GetParam(DataParamType.Stress_yy) - PWP;
        double fSzz = GetParam(DataParamType.Stress_zz) - PWP;
        double fTauxy = GetParam(DataParamType.Shear_xy);
        Matrix npStress = Matrix.Zero(1, 4);

        npStress[0, 0] = fSxx;
        npStress[0, 1] = fSyy;
        npStress[0, 2] = fSzz;
        npStress[0, 3] = fTauxy;

        // The tangent is reduced only when iConstitModel is above 1 and the last stress update was
        // plastic.
        if (PlasticExplicit > 1 && fLastYield > 0.0)
        {
            Matrix mGflow = Matrix.Zero(1, 4);
            Matrix mGflowTran = Matrix.Zero(4, 1);
            Matrix mQd_s = Matrix.Zero(1, 4);
            Matrix mQdTrans = Matrix.Zero(4, 1);
            Matrix mC = Matrix.Zero(4, 4);


            Von_mises_PlasticFlow(npStress, out mGflow);
            mGflowTran = Matrix.Transpose(mGflow);
            mQdTrans = mCee * mGflowTran;
            mQd_s = Matrix.Transpose(mQdTrans);

            // The scalar a.Cee.a is the denominator of the tangent. It is held at 1e-10 in
            // magnitude to avoid dividing by zero.
            double tmp2 = Matrix.Dot(mGflow, mQdTrans);

            if (Math.Abs(tmp2) < 1e-10)
            {
                tmp2 = 1e-10;
            }

            tmp2 = 1.0 / tmp2;

            // Cee_ep = Cee - (Cee a)(a Cee)/(a Cee a), a perfect-plasticity tangent with no
            // hardening term.
            mC = Matrix.TensorCross(mQdTrans, mQd_s);
            mC *= tmp2;

            // The matrix passed in by the caller is modified in place.
            for (int i = 0; i < 4; i++)
            {
                for (int k = 0; k < 4; k++) { mCee[i, k] -= mC[i, k]; }
            }

        }
    }

    public void UpdateStresses(Matrix mIncStrain, ref Stresses Stresses)
    {
        Matrix mTempStress = Matrix.Zero(1, 4);
        Matrix mCee = Matrix.Zero(4, 4);
        Matrix npTempStr = Matrix.Zero(1, 4);
        Matrix npDeltaStr = Matrix.Zero(1, 4);
        Matrix npTrial_str = Matrix.Zero(1, 4);
        Matrix npStress = Matrix.Zero(1, 4);
        Matrix mIncPstrain = Matrix.Zero(1, 4);
        Matrix mPlasticStr = Matrix.Zero(1, 4);
        Matrix mDQdTS = Matrix.Zero(4, 1);
        Matrix mGflow = Matrix.Zero(1, 4);
        Matrix mGflowTran = Matrix.Zero(4, 1);
        Matrix mQdTranS = Matrix.Zero(1, 4);

        double Phi;
        double fYield_final = 0.0;
        double fYield_initial = 0.0;
        double fInterpolate = 1.0;
        double fRiloadfac = 0;

        int j;
        int RI_interval = 20;

        int iPlasticExplicit = (int)GetParam(DataParamType.iConstitModel);
        
        Common_Functions.CalcElasticCee(E, Poisson, mCee);
        // This is the elastic stress increment for the whole strain increment.
        mTempStress = mIncStrain * mCee;

        npStress[0, 0] = GetParam(DataParamType.Stress_xx) - PWP;
        npStress[0, 1] = GetParam(DataParamType.Stress_yy) - PWP;
        npStress[0, 2] = GetParam(DataParamType.Stress_zz) - PWP;
        npStress[0, 3] = GetParam(DataParamType.Shear_xy);

        // The trial stress assumes the whole increment is elastic.
        npTrial_str = npStress + mTempStress;


        Von_mises_Yield(npStress, out fYield_initial);
        Von_mises_Yield(npTrial_str, out fYield_final);



        // A negative trial yield means the whole step stays elastic. A start already at or beyond
        // yield makes the whole step plastic.
        if (fYield_final < 0.0)
        {
            // elastic
            fInterpolate = 0.0;
        }
        else if (fYield_initial >= 0.0)
        {
            // plastic
            fInterpolate = 1.0;
        }
        else
        {
            if (fYield_final * fYield_initial > 0.0)
            {
                if (fYield_final > 0.0) { fInterpolate = 1.0; } // plastic
                else {  fInterpolate = 0.0;} // elastic
            }
            else
            {
                // This is the plastic fraction. Example: an initial yield of -10 and a final yield
                // of 30 give 30/40=0.75, so 25% of the increment is elastic and 75% is plastic.
                fInterpolate = fYield_final / (fYield_final - fYield_initial);
            }
        }

        // Build up the boundary stress due to the reload
        npTempStr = npStress + mTempStress * (1.0 - fInterpolate);

        // npTempStr now sits on the yield surface, or at the full trial stress when the step is
        // elastic.
        if (fInterpolate > 0.0)
        {
            // plastic
            fLastYield = 1.0;
            // The plastic portion is split into 20 equal parts.
            npDeltaStr = mTempStress * fInterpolate / RI_interval;
            for (j = 0; j < RI_interval; j++) // Iterate to get the most accurate position for the yield surface
            {
                Von_mises_PlasticFlow(npTempStr, out mGflow);
                mGflowTran = Matrix.Transpose(mGflow);

                // Phi = a.dSigma / (a.Cee.a), the plastic multiplier that removes the stress
                // component along the flow direction.
                Phi = Matrix.Dot(mGflow, npDeltaStr);
                mQdTranS = mCee * mGflowTran;
                fRiloadfac = Matrix.Dot(mGflow, mQdTranS);
                Phi /= fRiloadfac;
                mIncPstrain = mGflow * Phi;

                mDQdTS = Matrix.Transpose(mIncPstrain);
                // The plastic strain a*Phi is converted to a stress through Cee.
                mIncPstrain = mCee * mDQdTS;

                mPlasticStr = Matrix.Transpose(mIncPstrain);
                // Each sub-step adds the elastic part and subtracts the plastic correction, so the
                // stress moves along the surface.
                npTempStr += npDeltaStr - mPlasticStr;
            }

            // PWP is added back, reversing the earlier subtraction, so the host receives total
            // stress. The shear entry, which PWP never left, is read from npTempStr below.
            npTrial_str = npTempStr + PWP;
        }
        else
        {
            // With no plastic fraction, npTempStr already equals the full trial stress.
            npTrial_str = npTempStr + PWP;
            fLastYield = 0.0;
        }

        Stresses.x = npTrial_str[0, 0];
        Stresses.y = npTrial_str[0, 1];
        Stresses.z = npTrial_str[0, 2];
        Stresses.xyShear = npTempStr[0, 3];
        // As in the linear model, the void ratio is reported as zero.
        Stresses.voidRatio = 0.0;
    }
}
