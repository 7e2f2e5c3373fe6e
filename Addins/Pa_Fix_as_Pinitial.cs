/*
 * Returns a pressure value held in the Pa field: Calculate sets Pa from the DummyA parameter only
 * when both iConstitModel and iUD read as 1. Otherwise it returns the last captured Pa, which
 * starts at zero. The argument x is not used.
 */
using Gsi;

// Define a class that can load new functions into Plaxis
public class Pa_Fix_as_Pinitial : Function
{
    // Define new variables that can be updated by the functions
    // The C# variables are converted to PLAXIS variables while saving
    // Check Plaxis Add-in manual for more details
    public double There_are_no_input_parameters;
    /// <summary>
    /// Pa keeps its value between Calculate calls, so once it has been captured it is returned
    /// unchanged while the condition is false.
    /// </summary>
    double Pa;

    public Pa_Fix_as_Pinitial() // Constructor
    {        
        // Define and set the default values the C# variables
        // These variables will show up feildwise on Plaxis interface
        // Other variables are shown as it is on Plaxis interface
        There_are_no_input_parameters = 0;
    }

    public double Calculate(double x) // Calculate function
    {                
        // Check Plaxis Add-in manual for more details regarding the
        // use of GetParam and GetValue         
        int PlaxisAPIversion = (int)GetParam(DataParamType.iConstitModel);
        int Undrained = (int)GetParam(DataParamType.iUD);

        if (PlaxisAPIversion ==1)
        {
            if (Undrained ==1)
            {
                Pa = GetParam(DataParamType.DummyA);     
            }
        }

        // return the result
        return Pa;
    }
}
