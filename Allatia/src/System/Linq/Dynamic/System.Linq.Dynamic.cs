using System.Linq;
using System.Linq.Expressions;
using System.Reflection;
using System.Reflection.Emit;
using System.Text;

namespace System.Linq.Dynamic
{
    /// <summary>
    /// Base class for dynamic classes.
    /// </summary>
    public abstract class DynamicClass
    {
        /// <summary>
        /// Dynamic Class that implements ToString, that prints out 
        /// all properties using reflection. Very useful for debugging.
        /// </summary>	

        public override string ToString()
        {
            // Lists public instance properties as "{A=1, B=2}". GetProperties does not promise any
            // particular order.
            PropertyInfo[] props = this.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance);
            StringBuilder sb = new StringBuilder();

            sb.Append("{");
            for (int i = 0; i < props.Length; i++)
            {
                if (i > 0) sb.Append(", ");
                sb.Append(props[i].Name);
                sb.Append("=");
                sb.Append(props[i].GetValue(this, null));
            }
            sb.Append("}");
            return sb.ToString();
        }
    }

    /// <summary>
    /// One ordering term: the key selector expression and its sort direction.
    /// </summary>
    internal class DynamicOrdering
    {
        public Expression Selector;
        public bool Ascending;
    }
}
