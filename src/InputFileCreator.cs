using System;
using System.Globalization;
using System.Text;

namespace PopRecon
{
    abstract class InputFileCreator
    {
        public abstract void create();
        protected void writeVector<T>(StringBuilder sb, string label, T[] vec)
        {
            sb.AppendLine("#" + label);
            // Elements are separated by spaces with no trailing space, and numbers are written
            // with a decimal point whatever the culture; an empty array makes the last-element
            // index -1 and throws.
            for (int i = 0; i < vec.Length - 1; i++)
                sb.Append(Convert.ToString(vec[i], CultureInfo.InvariantCulture) + " ");
            sb.AppendLine(Convert.ToString(vec[vec.Length - 1], CultureInfo.InvariantCulture));
        }
    }
}
