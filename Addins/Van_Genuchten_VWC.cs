/*
 * Exposes the Van Genuchten water-content curve as a host curve function. Calculate passes the
 * pressure and the five public parameters to My_General_Functions.Van_G_VWC, and the constructor
 * sets their defaults.
 */
using Gsi;

// Define a class that can load new functions into Plaxis
public class Van_Genuchten_VWC : Function
{
    // Define new variables that can be updated by the functions
    // The C# variables are converted to PLAXIS variables while saving
    // Check Plaxis Add-in manual for more details

    public double Porosity;
    /// <summary>
    /// Alpha multiplies the absolute pressure, so its units are the inverse of the pressure units.
    /// </summary>
    public double alpha_one_over_pressure;
    public double n;
    public double m;
    public double Residual_WC;

    public Van_Genuchten_VWC() // Constructor
    {        
        // Define and set the default values the C# variables
        // These variables will show up feildwise on Plaxis interface
        // Other variables are shown as it is on Plaxis interface
        Porosity = 0.50;
        alpha_one_over_pressure = 0.1;
        n = 1.5;
        m = 0.5;
        Residual_WC = 0.05;
    }

    public double Calculate(double pressure) // Calculate function
    {                        
        // The arguments follow the callee's order: alpha, n, m, porosity, residual. With the
        // defaults, a pressure of -10 returns about 0.368.
        double fVWC = My_General_Functions.Van_G_VWC(pressure, alpha_one_over_pressure, n, m, Porosity, Residual_WC);
        return fVWC;
    }
}
