/*
 * Stand-in for the host program's add-in API: the Matrix the add-ins compute with. The arithmetic
 * is handed on to MathNet.Numerics.
 */
using MathNet.Numerics.LinearAlgebra;

namespace Gsi
{
    public class Matrix
    {
        readonly Matrix<double> m_;

        Matrix(Matrix<double> m)
        {
            m_ = m;
        }

        public static Matrix Zero(int rows, int cols)
        {
            return new Matrix(Matrix<double>.Build.Dense(rows, cols));
        }

        public double this[int i, int j]
        {
            get { return m_[i, j]; }
            set { m_[i, j] = value; }
        }

        public static Matrix operator *(Matrix a, Matrix b) { return new Matrix(a.m_ * b.m_); }
        public static Matrix operator *(Matrix a, double s) { return new Matrix(a.m_ * s); }
        public static Matrix operator /(Matrix a, double s) { return new Matrix(a.m_ / s); }
        public static Matrix operator +(Matrix a, Matrix b) { return new Matrix(a.m_ + b.m_); }
        public static Matrix operator -(Matrix a, Matrix b) { return new Matrix(a.m_ - b.m_); }
        public static Matrix operator +(Matrix a, double s) { return new Matrix(a.m_ + s); }
        public static Matrix operator -(Matrix a, double s) { return new Matrix(a.m_ - s); }

        public static Matrix Transpose(Matrix a)
        {
            return new Matrix(a.m_.Transpose());
        }

        /// <summary>
        /// The sum of the products of the entries of two matrices with as many entries, a row or a
        /// column each.
        /// </summary>
        public static double Dot(Matrix a, Matrix b)
        {
            return Entries(a) * Entries(b);
        }

        /// <summary>
        /// The outer product of a column and a row.
        /// </summary>
        public static Matrix TensorCross(Matrix column, Matrix row)
        {
            return new Matrix(Entries(column).OuterProduct(Entries(row)));
        }

        static Vector<double> Entries(Matrix a)
        {
            return Vector<double>.Build.Dense(a.m_.ToColumnMajorArray());
        }
    }
}
