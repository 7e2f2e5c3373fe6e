/*
 * Stand-in for the host program's add-in API: the parameters an add-in reads through GetParam, the
 * stresses it hands back, and the Function base class. The host sets parameter values with
 * SetParam; a parameter it never set reads as 0.
 */
using System.Collections.Generic;

namespace Gsi
{
    public enum DataParamType
    {
        Stress_xx,
        Stress_yy,
        Stress_zz,
        Shear_xy,
        iConstitModel,
        iUD,
        DummyA,
        HardMat,
    }

    public struct Stresses
    {
        public double x;
        public double y;
        public double z;
        public double xyShear;
        public double voidRatio;
    }

    public class Function
    {
        readonly Dictionary<DataParamType, double> values_ = new Dictionary<DataParamType, double>();

        public double GetParam(DataParamType type)
        {
            double value;
            values_.TryGetValue(type, out value);
            return value;
        }

        public void SetParam(DataParamType type, double value)
        {
            values_[type] = value;
        }
    }
}
