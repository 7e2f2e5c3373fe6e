/*
 * Evaluates Maximum_Amplitude*sin(2*pi*x/Wavelength+phase), where the phase is Initial_Amplitude
 * divided by Maximum_Amplitude. Unlike the other curve classes, it does not derive from Function.
 */
using System;

// Define a class that can load new functions into Plaxis
public class SineCurve
{
    // Define new variables that can be updated by the functions
    // The C# variables are converted to PLAXIS variables while saving
    // Check Plaxis Add-in manual for more details

    public double Initial_Amplitude;
    public double Maximum_Amplitude;
    public double Wavelength;

    public SineCurve() // Constructor
    {        
        // Define and set the default values the C# variables
        // These variables will show up feildwise on Plaxis interface
        // Other variables are shown as it is on Plaxis interface
        Wavelength = 1.0;
        Maximum_Amplitude = 1.0;
        Initial_Amplitude = 0.00;

    }

    public double Calculate(double x) // Calculate function
    {                
        double y;

        // The constant is 2*pi, so one full period spans Wavelength. A zero Wavelength makes the
        // slope infinite.
        double fSlope = 6.28318531 / Wavelength;
        // The ratio is used directly as a phase in radians. Example: Initial 0.5 and Maximum 1
        // give y(0)=sin(0.5)=0.479.
        double fYIntercept = Initial_Amplitude / Maximum_Amplitude;
        y = Math.Sin(fSlope * x + fYIntercept);

        // Scaling after the sine keeps y within plus or minus Maximum_Amplitude.
        y = y * Maximum_Amplitude;

        // return the result
        return y;
    }
}
