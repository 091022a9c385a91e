/*
 * The ICall that CallManager creates: Number is fixed at construction, while Name stays settable.
 */
using ContactPoint.Common;

namespace ContactPoint.Core
{
    class Call : ICall
    {
        public string Number { get; private set; }
        public string Name { get; set; }

        public Call(string number, string name)
        {
            Number = number;
            Name = name;
        }
    }
}
