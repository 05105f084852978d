/*
 * Stand-in for the connection point of a native COM event source, which this machine lacks. It is
 * the source's IConnectionPointContainer and IConnectionPoint for one outgoing interface TSink:
 * Advise hands out cookies, Unadvise drops one, and Raise calls every advised sink through TSink.
 * The stand-in engine objects derive from it, as a native source is its own container.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;

namespace Stubs
{
    public class ConnectionPoint<TSink> : IConnectionPointContainer, IConnectionPoint where TSink : class
    {
        /// <summary>CONNECT_E_NOCONNECTION: the container has no point for the asked interface.</summary>
        private const int NoConnection = unchecked((int)0x80040200);

        private readonly SortedDictionary<int, TSink> sinks = new SortedDictionary<int, TSink>();
        private int lastCookie;

        /// <summary>How many sinks are advised now.</summary>
        public int Count
        {
            get { lock (sinks) return sinks.Count; }
        }

        /// <summary>Calls every advised sink, in the order they were advised.</summary>
        public void Raise(Action<TSink> call)
        {
            TSink[] advised;
            lock (sinks) advised = sinks.Values.ToArray();
            foreach (TSink sink in advised)
                call(sink);
        }

        public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP)
        {
            if (riid != typeof(TSink).GUID)
                throw new COMException("No connection point for " + riid, NoConnection);
            ppCP = this;
        }

        public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) => throw new NotImplementedException();

        public void GetConnectionInterface(out Guid pIID) => throw new NotImplementedException();

        public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) => throw new NotImplementedException();

        public void Advise(object pUnkSink, out int pdwCookie)
        {
            lock (sinks)
            {
                pdwCookie = ++lastCookie;
                sinks.Add(pdwCookie, (TSink)pUnkSink);
            }
        }

        public void Unadvise(int dwCookie)
        {
            lock (sinks) sinks.Remove(dwCookie);
        }

        public void EnumConnections(out IEnumConnections ppEnum) => throw new NotImplementedException();
    }
}
