using System;

namespace PopRecon
{
    /// <summary>
    /// A table cell that does not hold an acceptable value. Row and column are zero-based, as the
    /// loaders count them; the message counts from 1 for the user.
    /// </summary>
    public class InvalidTableValueException : Exception
    {
        public InvalidTableValueException(int row, int column, string field)
            : this(row, column, field, null)
        {
        }

        public InvalidTableValueException(int row, int column, string field, Exception inner)
            : base(string.Format("Invalid value \"{0}\" in row {1}, column {2}", field, row + 1, column + 1), inner)
        {
        }
    }

    /// <summary>
    /// A table row whose number of fields differs from the expected number.
    /// </summary>
    public class InvalidTableFormatException : Exception
    {
        public InvalidTableFormatException(int row, int numFields, int numExpectedFields)
            : base(string.Format("Row {0} has {1} fields, but {2} were expected", row + 1, numFields, numExpectedFields))
        {
        }
    }
}
