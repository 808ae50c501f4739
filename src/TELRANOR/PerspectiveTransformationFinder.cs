/*
 * Finds the eight coefficients of a planar perspective map that sends four source points to four
 * destination points. Each point pair adds two linear equations to a shared 8x8 system, whose
 * right-hand side goes into result before LinearEquations.ComputeCoefficents is called.
 * GetMatrix4X4 then reads that same array as a–h and packs it into a homogeneous matrix.
 */
using UnityEngine;

namespace TELRANOR
{
    public static class PerspectiveTransformationFinder
    {
        /// <summary>
        /// This buffer is shared by all calls; the four FillXMatrix calls overwrite all 64 entries,
        /// so no clearing between calls is needed.
        /// </summary>
        private static double[,] xMatrix = new double[8, 8];

        /// <summary>
        /// The model is x' = (ax + by + c)/(gx + hy + 1) and y' = (dx + ey + f)/(gx + hy + 1).
        /// Multiplying out gives the linear rows ax + by + c − gxx' − hyx' = x' and the matching
        /// row for y'.
        /// </summary>
        public static void FindTransformation(Vector2[] sourcePos, Vector2[] destPos, double[] result)
        {
            if (sourcePos.Length != 4 ||
                destPos.Length != 4 ||
                result.Length != 8)
            {
                // Anything other than exactly four point pairs and an eight-element result is
                // rejected before any state changes.
                throw new System.ArgumentException();
            }

            FillXMatrix(xMatrix, sourcePos[0], destPos[0], 0);
            FillXMatrix(xMatrix, sourcePos[1], destPos[1], 2);
            FillXMatrix(xMatrix, sourcePos[2], destPos[2], 4);
            FillXMatrix(xMatrix, sourcePos[3], destPos[3], 6);

            FillResult(result, destPos[0], 0);
            FillResult(result, destPos[1], 2);
            FillResult(result, destPos[2], 4);
            FillResult(result, destPos[3], 6);

            LinearEquations.ComputeCoefficents(xMatrix, result);
        }

        /// <summary>
        /// A point (x, y, 0, 1) maps to (ax+by+c, dx+ey+f, 0, gx+hy+1); dividing by the last value
        /// gives the projected point. For source points equal to destination points, a=e=1 and
        /// everything else is 0, which gives the identity.
        /// </summary>
        public static Matrix4x4 GetMatrix4X4(double[] result)
        {
            if (result.Length != 8)
            {
                throw new System.ArgumentException();
            }

            var matrix = new Matrix4x4();
            matrix.SetRow(0, new Vector4((float)result[0], (float)result[1], 0, (float)result[2]));
            matrix.SetRow(1, new Vector4((float)result[3], (float)result[4], 0, (float)result[5]));
            matrix.SetRow(2, new Vector4(0, 0, 1, 0));
            matrix.SetRow(3, new Vector4((float)result[6], (float)result[7], 0, 1));

            return matrix;
        }

        /// <summary>
        /// Row `row` holds the x' equation and row+1 the y' equation for this pair.
        /// </summary>
        private static void FillXMatrix(double[,] xMatrix, Vector2 sourcePos, Vector2 destPos, int row)
        {
            FillXMatrixRow(xMatrix, row, sourcePos.x, sourcePos.y, 1, 0, 0, 0, -destPos.x * sourcePos.x, -destPos.x * sourcePos.y);
            FillXMatrixRow(xMatrix, row + 1, 0, 0, 0, sourcePos.x, sourcePos.y, 1, -destPos.y * sourcePos.x, -destPos.y * sourcePos.y);
        }

        private static void FillXMatrixRow(double[,] xMatrix, int row, params double[] values)
        {
            for (int column = 0; column < values.Length; column++)
            {
                xMatrix[row, column] = values[column];
            }
        }

        private static void FillXMatrixWithZero(double[,] xMatrix)
        {
            System.Array.Clear(xMatrix, 0, xMatrix.Length);
        }

        /// <summary>
        /// Destination coordinates form the right-hand side, in the same row order as FillXMatrix.
        /// </summary>
        private static void FillResult(double[] result, Vector2 destPos, int row)
        {
            result[row] = destPos.x;
            result[row + 1] = destPos.y;
        }
    }
}
