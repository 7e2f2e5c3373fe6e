/*
 * Provides the stress math shared by the soil models. CalcElasticCee builds the isotropic 4x4
 * stiffness for the components xx, yy, zz and xy, and both models call it. CalcStressInvariants
 * takes a 1x4 stress row and returns the mean stress, the deviatoric stress, J2, J3 and the Lode
 * angle. Von_Mises_Model uses it for its yield and flow calculations.
 */
using System;
using Gsi;


public class Common_Functions
{
    // ---------------------------------------------------------------------
    // Calculates the elastic stress strain matrix, stress = Cee . strain
    // mCee is the 4x4 matrix updated by the function
    // E is the Young's modulus, PR is the Poisson's ratio
    // Assumption is compression stresses and strains are negative
    // mCee
    // | C1111 C1112 C1113 C1123 |
    // | C1112 C1122 C1123 C1223 |
    // | C1113 C1123 C1133 C1233 |
    // | C1123 C1223 C1233 C1233 |

    static public void CalcElasticCee(double fE, double fPoisson, Matrix mCee)
    {
        // C diverges at a Poisson ratio of 0.5. Example: E=1000 and v=0.25 give
        // C=1000/(1.25*0.5)=1600, a diagonal of 1200, off-diagonal terms of 400 and a shear term
        // of 400, which equals G, so the fourth strain entry acts as engineering shear strain.
        double C = fE/((1.0 + fPoisson)*(1.0 - 2.0*fPoisson));
        double t1 = 1.0 - fPoisson;
        mCee[0,0] = C * t1;         mCee[0,1] = C * fPoisson;   mCee[0,2] = C * fPoisson; mCee[0,3] = 0;
        mCee[1,0] = C * fPoisson;   mCee[1,1] = C * t1;         mCee[1,2] = C * fPoisson; mCee[1,3] = 0;
        mCee[2,0] = C * fPoisson;   mCee[2,1] = C * fPoisson;   mCee[2,2] = C * t1;       mCee[2,3] = 0;
        mCee[3,0] = 0;              mCee[3,1] = 0;              mCee[3,2] = 0;            mCee[3,3] = 0.5*fE/(1.0+fPoisson);
    }

    // Calculation of stress invariants, p, q, theta and J2
    // J2 = the 2nd invariant of deviatoric stresses = 1/6 * [ (s1-s2)^2 + (s2-s3)^2 + (s3-s1)^2 ]
    // J3 = the 3rd invariant deviatoric stresses = (2z-x-y)/3 * [(2x-y-z)/3 * (2y-z-x)/3 - tauxy*tauxy]
    // p  = Mean Stress    = (sxx+syy+szz) / 3
    // q  = Deviator Stress = sqrt (3 * J2))     
    // Theta = 1/3 * asin(-3*sqrt(3)*J3 / (2*J2^1.5))
    static public void CalcStressInvariants( Matrix mStresses,
        out Matrix mDevStress, out double fJ2, out double fJ3, out double fTheta, out double fSigMean)
    {        
        double s1 = mStresses[0, 0];
        double s2 = mStresses[0, 1];
        double s3 = mStresses[0, 2];
        double s4 = mStresses[0, 3];

        double fTemp1;
        fSigMean = (s1 + s2 + s3) / 3.0;

        mDevStress = mStresses- fSigMean;
        // The mean applies only to the normal components, so the shear entry is restored to the
        // raw shear stress.
        mDevStress[0, 3] = mStresses[0, 3];

        // 0.16667 approximates 1/6, and the shear term is added once squared. Example: stresses
        // (-100,-50,-50,0) give a mean of -66.67, J2=(2500+0+2500)/6=833.3 and sqrt(3*J2)=50.
        fJ2 = 0.16667 * (Math.Pow(s1 - s2, 2.0) + Math.Pow(s2 - s3, 2.0) + Math.Pow(s3 - s1, 2.0)) + Math.Pow((mDevStress[0, 3]), 2.0);
        fTemp1 = Math.Pow(fJ2, 0.5);

        double f = (2 * s1 - s2 - s3) / 3;
        double g = (2 * s2 - s3 - s1) / 3;
        double h = (2 * s3 - s1 - s2) / 3;


        // f, g and h are the deviatoric normal stresses. For the example, f=-33.33 and g=h=16.67,
        // so J3=-33.33*16.67*16.67=-9259.
        fJ3 = f* g * h-  h * s4 * s4;


        // These are slightly different from PLAXIS manual because q = -sqrt(3*J2)
        if (fTemp1 == 0.0)
        {
            // A zero J2 leaves the Lode angle undefined, so sin(3*theta) is taken as zero.
            fTemp1 = 0.0;
        }
        else
        {
            // This is sin(3*theta). For the example, -3*1.732*(-9259)/(2*833.3*28.87) is about 1,
            // which gives theta=pi/6.
            fTemp1 = -3.0*Math.Pow(3.0,0.5)* fJ3 /(2.0 * fJ2 * Math.Pow(fJ2, 0.5));
        }

        // Rounding, including the 0.16667 factor, can push the ratio slightly past plus or minus
        // 1, where Asin would return NaN.
        if (fTemp1 > 1.0) { fTemp1 = 1.0;}
        if (fTemp1 < -1.0) { fTemp1 = -1.0; }


        // Theta is in radians, within plus or minus pi/6.
        fTheta = Math.Asin(fTemp1) / 3.0;        
    }
}
