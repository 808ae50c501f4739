/*
 * Solves a square system in place: forward elimination makes the matrix upper triangular, then
 * back substitution fills result. The size is taken from result's length, so the matrix needs at
 * least that many rows and columns.
 */
namespace TELRANOR
{
    public static class LinearEquations
    {
        /// <summary>
        /// Solves matrix · x = result by Gaussian elimination with partial pivoting and writes x into
        /// result. The matrix is used as working space and left changed.
        /// Example: rows (2, 0) and (0, 4) with result (2, 8) give (1, 2).
        /// </summary>
        public static void ComputeCoefficents(double[,] matrix, double[] result)
        {
            int n = result.Length;
            for (int column = 0; column < n; column++)
            {
                // The row at or below the diagonal with the largest absolute value in this column
                // becomes the pivot, so the divisions below use the biggest divisor available and
                // lose less precision.
                int pivot = column;
                for (int row = column + 1; row < n; row++)
                {
                    if (System.Math.Abs(matrix[row, column]) > System.Math.Abs(matrix[pivot, column]))
                    {
                        pivot = row;
                    }
                }

                // Swapping starts at this column because both rows already hold zeros to its left.
                for (int k = column; k < n; k++)
                {
                    double swap = matrix[column, k];
                    matrix[column, k] = matrix[pivot, k];
                    matrix[pivot, k] = swap;
                }
                double swapResult = result[column];
                result[column] = result[pivot];
                result[pivot] = swapResult;

                for (int row = column + 1; row < n; row++)
                {
                    // A column that is all zeros from the diagonal down gives a zero pivot, and
                    // the double division then yields infinity or NaN instead of throwing.
                    double factor = matrix[row, column] / matrix[column, column];
                    for (int k = column; k < n; k++)
                    {
                        matrix[row, k] -= factor * matrix[column, k];
                    }
                    result[row] -= factor * result[column];
                }
            }

            for (int row = n - 1; row >= 0; row--)
            {
                double sum = result[row];
                for (int k = row + 1; k < n; k++)
                {
                    sum -= matrix[row, k] * result[k];
                }
                result[row] = sum / matrix[row, row];
            }
        }
    }
}
