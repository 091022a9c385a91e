// Stand-in for the SIP stack (pjsip behind the Sipek SDK), which can't be had here: it places no
// real call. Dialling prints the number; Ring raises an incoming call, for tests and tries.
using System;
using ContactPoint.Common.SIP;

namespace ContactPoint.Stubs
{
    public class StubSip : ISip
    {
        public event ContactPoint.Common.Action<string, string> IncomingCall;

        public void MakeCall(string number)
        {
            Console.WriteLine("Dialling {0}", number);
        }

        public void Ring(string number, string name = "")
        {
            if (IncomingCall != null)
            {
                IncomingCall.Invoke(number, name);
            }
        }
    }
}
