/*
 * Base for CSV table loaders. Subclasses implement load and use these helpers to split lines and
 * parse fields, and each parse failure is rethrown as a table exception carrying the row and
 * column.
 */
using System;
using System.Globalization;

namespace PopRecon
{
    internal abstract class DataLoader
    {
        public abstract void load();

        protected int getIntValue(int row, int column, string field)
        {
            int value;
            try
            {
                value = Convert.ToInt32(field);
            }
            catch (FormatException e)
            {
                throw new InvalidTableValueException(row, column, field, e);
            }

            // Zero passes, and any negative value is rejected, so every integer field read through
            // here is non-negative.
            if (value < 0)
            {
                throw new InvalidTableValueException(row, column, field);
            }

            return value;
        }

        protected int getIntValue(int row, int column, int min, int max, string field)
        {
            int value = getIntValue(row, column, field);

            // The bounds are inclusive and checked after the non-negative test: with min 1 and max
            // 5, "0" and "6" throw while "5" passes.
            if (value < min || value > max)
            {
                throw new InvalidTableValueException(row, column, field);
            }

            return value;
        }

        /// <summary>
        /// The sign is not checked here. Fields are split on commas, so the decimal point is read
        /// whatever the culture.
        /// </summary>
        protected double getDoubleValue(int row, int column, string field)
        {
            try
            {
                return Convert.ToDouble(field, CultureInfo.InvariantCulture);
            }
            catch (FormatException e)
            {
                throw new InvalidTableValueException(row, column, field, e);
            }
        }

        protected string[] getFields(int row, string line, int numExpectedFields)
        {
            string[] fields = line.Split(',');

            // The field count must match exactly: "3,2,10" with four expected fields throws,
            // reporting 3 found and 4 expected.
            if (fields.Length != numExpectedFields)
            {
                throw new InvalidTableFormatException(row, fields.Length, numExpectedFields);
            }

            return fields;
        }
    }
}
