// A stand-in for the host program's geometry types.
using System;

namespace CamBam.Geom
{
    public static class Geometry
    {
        public const double PI = Math.PI;
        public const double HALFPI = Math.PI / 2.0;
        public const double DTOR = Math.PI / 180.0;
    }

    /// <summary>
    /// A 4x4 matrix in rows for row vectors (a point times the matrix): rows 0 to 2 are where
    /// the X, Y and Z axes go and m[12], m[13], m[14] are the pan. Each transform multiplies
    /// the matrix on the right, so it acts after those before it.
    /// </summary>
    public class Matrix4x4F
    {
        public float[] m = new float[16];

        /// <summary>
        /// A new identity matrix each time.
        /// </summary>
        public static Matrix4x4F Identity
        {
            get
            {
                Matrix4x4F _identity = new Matrix4x4F();
                _identity.m[0] = _identity.m[5] = _identity.m[10] = _identity.m[15] = 1;
                return _identity;
            }
        }

        /// <summary>
        /// The uniform scale: the length of row 0's first three elements.
        /// </summary>
        public float GetScale()
        {
            return (float)Math.Sqrt(m[0] * m[0] + m[1] * m[1] + m[2] * m[2]);
        }

        public void Scale(double s)
        {
            Multiply(s, 0, 0, 0, s, 0, 0, 0, s, 0, 0, 0);
        }

        public void RotX(double a)
        {
            double c = Math.Cos(a), s = Math.Sin(a);
            Multiply(1, 0, 0, 0, c, s, 0, -s, c, 0, 0, 0);
        }

        public void RotY(double a)
        {
            double c = Math.Cos(a), s = Math.Sin(a);
            Multiply(c, 0, -s, 0, 1, 0, s, 0, c, 0, 0, 0);
        }

        public void RotZ(double a)
        {
            double c = Math.Cos(a), s = Math.Sin(a);
            Multiply(c, s, 0, -s, c, 0, 0, 0, 1, 0, 0, 0);
        }

        public void Translate(double x, double y, double z)
        {
            Multiply(1, 0, 0, 0, 1, 0, 0, 0, 1, x, y, z);
        }

        /// <summary>
        /// Multiplies on the right by the affine transform whose four rows start with b[0..2],
        /// b[3..5], b[6..8] and b[9..11]; its last column is (0, 0, 0, 1).
        /// </summary>
        private void Multiply(params double[] b)
        {
            float[] _product = new float[16];
            for (int row = 0; row < 4; row++)
            {
                for (int col = 0; col < 3; col++)
                    _product[row * 4 + col] = (float)(m[row * 4] * b[col] + m[row * 4 + 1] * b[3 + col]
                        + m[row * 4 + 2] * b[6 + col] + m[row * 4 + 3] * b[9 + col]);
                _product[row * 4 + 3] = m[row * 4 + 3];
            }
            m = _product;
        }
    }
}
