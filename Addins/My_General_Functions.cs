/*
 * Closed-form Van Genuchten relations for unsaturated soil, depending only on their arguments.
 * Negative pressure is treated as suction and moves the result along the curve. Zero or positive
 * pressure returns the saturated value, Ksat or porosity. Van_Genuchten_VWC calls Van_G_VWC.
 */
using System;

public class My_General_Functions
{
    public static Random autoRand = new Random();

    static public double Van_G_K_Unsat(double pressure,double fa, double  fn, double fm,double fKsat)
    {
        double fKUnsat;
        if (pressure < 0.0) // suction
        {
            double abs_psi = Math.Abs(pressure);
            double psixa = abs_psi* fa;            
            // temp1 is the denominator (1+(a*psi)^n)^(m/2). Example: a=0.1, n=2, m=0.5 and psi=10
            // give a*psi=1 and temp1=2^0.25=1.189.
            double temp1 = Math.Pow(1.0 + Math.Pow(psixa, fn), fm/2.0);
            double temp2 = Math.Pow(psixa, (fn - 1.0));
            double temp3 = 1.0 + Math.Pow(psixa, fn);
            double temp4 = Math.Pow(temp3, (-fm ));
            // For the same values, temp4=2^-0.5=0.707 and temp5=(1-0.707)^2=0.0858, so
            // K=Ksat*0.0858/1.189, about 0.072*Ksat.
            double temp5 = Math.Pow(1.0 - (temp2 * temp4), 2.0);
            // Calculate unsaturated hydraulic conductivity
            fKUnsat = fKsat * (temp5 / temp1);
        }
        else
        {
            fKUnsat = fKsat;
        }
        return fKUnsat;
    }

    static public double Van_G_VWC(double pressure,  // pore pressure
        double fa, // Material parameter alpha
        double fn, // Material parameter n
        double fm, // Material parameter m
        double fPorosity,
        double  fResidualWC)
    {
        double fVWC;
        if (pressure < 0.0) // suction
        {
            double da = Math.Abs(pressure); // positive
            double temp1 = da * fa;
            // temp2 is the effective saturation. Example: pressure -10, a=0.1, n=1.5 and m=0.5
            // give (1/2)^0.5=0.707, and porosity 0.5 with residual 0.05 gives
            // 0.05+0.45*0.707=0.368.
            double temp2 = Math.Pow(1.0 / (1.0 + Math.Pow(temp1, fn)), fm);
            fVWC = fResidualWC + (fPorosity - fResidualWC) * temp2;
        }
        else
        {
            // At or above zero pressure the soil is saturated, so the water content equals
            // porosity.
            fVWC = fPorosity;
        }
        return fVWC;
    }
}
