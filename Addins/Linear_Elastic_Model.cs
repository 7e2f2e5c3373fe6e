/*
 * Linear isotropic elastic soil model. CalculateMatrix fills the stiffness matrix the host passes
 * in. UpdateStresses adds the elastic stress increment from the strain increment to the current
 * stresses, which it reads through GetParam.
 */
using Gsi;

public class Linear_Elastic_Model : Function
{
    // Define new variables that can be updated by the functions
    // The C# variables are converted to PLAXIS variables while saving
    // Check Plaxis Add-in manual for more details
    public double E_Modulus;
    public double Poisson_Ratio;


    public void CalculateMatrix(Matrix mCee)
    {      
        Common_Functions.CalcElasticCee(E_Modulus, Poisson_Ratio, mCee);
    }

    public void UpdateStresses(Matrix mIncStrain, ref Stresses Stresses)
    {
        Matrix mTempStress = Matrix.Zero(1, 4);
        Matrix mTempCee = Matrix.Zero(4, 4);

        Common_Functions.CalcElasticCee(E_Modulus, Poisson_Ratio, mTempCee);
        // The strain row is multiplied on the left, which equals Cee times strain because Cee is
        // symmetric.
        mTempStress = mIncStrain * mTempCee;

        Stresses.x = GetParam(DataParamType.Stress_xx) + mTempStress[0, 0];
        Stresses.y = GetParam(DataParamType.Stress_yy) + mTempStress[0, 1];
        Stresses.z = GetParam(DataParamType.Stress_zz) + mTempStress[0, 2];
        Stresses.xyShear = GetParam(DataParamType.Shear_xy) + mTempStress[0, 3];
        // The void ratio is always reported as zero.
        Stresses.voidRatio = 0.0;
    }
}
