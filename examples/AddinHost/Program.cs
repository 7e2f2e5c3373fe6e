/*
 * Plays the host program's part for the add-ins in Addins: creates the named add-in class, sets
 * its parameters and what GetParam returns, then calls it as the host does.
 * Usage: AddinHost <Class> [Name=value ...] [number ...]
 * A curve function prints Calculate(x) for each number. A soil model runs one step for each
 * strain=e1,e2,e3,e4: CalculateMatrix, UpdateStresses, then the new stresses become the current
 * ones.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Gsi;

static class Program
{
    /// <summary>
    /// Returns 0 on success and 1 after writing the message of an ArgumentException to standard
    /// error. Any other exception is not caught here, including the TargetInvocationException that
    /// reflection raises when an add-in method throws.
    /// </summary>
    static int Main(string[] args)
    {
        try
        {
            Run(args);
            return 0;
        }
        catch (ArgumentException e)
        {
            Console.Error.WriteLine(e.Message);
            return 1;
        }
    }

    /// <summary>
    /// All arguments are parsed before anything is computed. So every Name=value setting takes
    /// effect before the first Calculate or step, wherever it appears on the command line, and
    /// numbers and strains keep their order.
    /// </summary>
    static void Run(string[] args)
    {
        if (args.Length == 0)
            throw new ArgumentException("usage: AddinHost <Class> [Name=value ...] [number ...]");
        // Looks the name up in the assembly that holds Von_Mises_Model, so it must be the full
        // name, including any namespace. GetType returns null for an unknown name.
        Type type = typeof(Von_Mises_Model).Assembly.GetType(args[0]);
        if (type == null)
            throw new ArgumentException("unknown add-in class: " + args[0]);
        object addin = Activator.CreateInstance(type);
        // Only a Calculate that takes exactly one double is found. Without one, the plain numbers
        // on the command line are parsed but not used.
        MethodInfo calculate = type.GetMethod("Calculate", new[] { typeof(double) });
        // Whether this is null decides whether an argument named strain is read as a strain or
        // treated as an ordinary name.
        MethodInfo updateStresses = type.GetMethod("UpdateStresses");
        var numbers = new List<double>();
        var strains = new List<Matrix>();

        foreach (string arg in args.Skip(1))
        {
            // Splits at the first '='. For example, E=1000 gives the name E and the value 1000,
            // while -10 has no '=' and is taken as a number.
            int eq = arg.IndexOf('=');
            if (eq < 0)
            {
                numbers.Add(Number(arg));
                continue;
            }
            string name = arg.Substring(0, eq);
            string value = arg.Substring(eq + 1);
            // Only public fields are found, and the name must match exactly in case.
            FieldInfo field = type.GetField(name);
            // For example, strain=-0.01,0,0,0.002 becomes the 1×4 row [-0.01 0 0 0.002]. Each
            // piece goes through Number first, so a piece that is not a number fails before the
            // count of four is checked.
            if (name == "strain" && updateStresses != null)
            {
                double[] e = value.Split(',').Select(Number).ToArray();
                if (e.Length != 4)
                    throw new ArgumentException("strain takes four numbers: " + value);
                Matrix strain = Matrix.Zero(1, 4);
                for (int i = 0; i < 4; i++)
                    strain[0, i] = e[i];
                strains.Add(strain);
            }
            else if (field != null)
                field.SetValue(addin, Number(value));
            else if (addin is Function && Enum.IsDefined(typeof(DataParamType), name))
                ((Function)addin).SetParam((DataParamType)Enum.Parse(typeof(DataParamType), name), Number(value));
            else
                throw new ArgumentException("unknown name for " + args[0] + ": " + name);
        }

        if (calculate != null)
            foreach (double x in numbers)
                Console.WriteLine(Format((double)calculate.Invoke(addin, new object[] { x })));

        // Steps run in command-line order. The list holds strains only when UpdateStresses was
        // found.
        for (int step = 1; step <= strains.Count; step++)
        {
            // Gets a fresh zero matrix each step, which CalculateMatrix fills in place. It is
            // called before the update, so it sees the command-line stresses on step 1 and the
            // previous step's result on later steps.
            Matrix mCee = Matrix.Zero(4, 4);
            type.GetMethod("CalculateMatrix").Invoke(addin, new object[] { mCee });
            Console.WriteLine("step " + step + " matrix:");
            for (int i = 0; i < 4; i++)
                Console.WriteLine("  " + string.Join(" ", Enumerable.Range(0, 4).Select(j => Format(mCee[i, j]))));

            // Stresses is a struct passed by ref. Invoke writes the changed value back into this
            // array, so the result has to be read from call[1].
            object[] call = { strains[step - 1], new Stresses() };
            updateStresses.Invoke(addin, call);
            var s = (Stresses)call[1];
            Console.WriteLine("step " + step + " stresses: x=" + Format(s.x) + " y=" + Format(s.y) + " z=" + Format(s.z)
                + " xyShear=" + Format(s.xyShear) + " voidRatio=" + Format(s.voidRatio));

            // Feeds the new stresses back through SetParam so the next step reads them from
            // GetParam. The void ratio is not fed back.
            var function = (Function)addin;
            function.SetParam(DataParamType.Stress_xx, s.x);
            function.SetParam(DataParamType.Stress_yy, s.y);
            function.SetParam(DataParamType.Stress_zz, s.z);
            function.SetParam(DataParamType.Shear_xy, s.xyShear);
        }
    }

    /// <summary>
    /// Invariant culture makes "0.25" parse the same in any locale. NumberStyles.Float accepts a
    /// sign and exponents such as 3e-5, but not thousands separators.
    /// </summary>
    static double Number(string text)
    {
        double value;
        if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out value))
            throw new ArgumentException("not a number: " + text);
        return value;
    }

    /// <summary>
    /// Six significant digits, for example 1/3 prints as 0.333333 and 1200 as 1200.
    /// </summary>
    static string Format(double value)
    {
        return value.ToString("G6", CultureInfo.InvariantCulture);
    }
}
