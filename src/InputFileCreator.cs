using System.Text;

namespace PopRecon
{
    abstract class InputFileCreator
    {
        public abstract void create();
        protected void writeVector<T>(StringBuilder sb, string label, T[] vec)
        {
            sb.AppendLine("#" + label);
            // Elements are separated by spaces with no trailing space; an empty array makes the
            // last-element index -1 and throws.
            for (int i = 0; i < vec.Length - 1; i++)
                sb.Append(vec[i].ToString() + " ");
            sb.AppendLine(vec[vec.Length - 1].ToString());
        }
    }
}
