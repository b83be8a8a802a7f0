// Stand-in for the robot driver's lookups by name (DriverManager): a component's axis or tip of
// a name.
using System;

namespace DriverManager
{
    public class ByName<T>
    {
        private readonly Func<string, T> find;

        public ByName(Func<string, T> find)
        {
            this.find = find;
        }

        public T this[string name] => find(name);
    }
}
