using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Tests
{
    /// <summary>Reaches the controls' protected and private members, as the form's own messages would.</summary>
    internal static class Reflect
    {
        internal const BindingFlags Any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>Calls the first method of that name and argument count, from the type down to its bases.</summary>
        internal static object Call(object o, string name, params object[] args)
        {
            for (Type t = o.GetType(); t != null; t = t.BaseType)
            {
                MethodInfo m = t.GetMethods(Any | BindingFlags.DeclaredOnly).FirstOrDefault(x => x.Name == name && x.GetParameters().Length == args.Length);
                if (m != null)
                {
                    return m.Invoke(o, args);
                }
            }
            throw new MissingMethodException(name);
        }

        internal static MouseEventArgs Left(int x, int y, int clicks = 1)
        {
            return new MouseEventArgs(MouseButtons.Left, clicks, x, y, 0);
        }
    }
}
