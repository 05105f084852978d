/*
 * Stand-in for the COM runtime's event hookup, which this machine lacks: as the runtime does on the
 * first "+=" on an object's event, it creates the provider that the [ComEventInterface] attribute
 * of the _Event interface names, with the object as its connection point container.
 */
using System;
using System.Reflection;
using System.Runtime.InteropServices;

namespace Stubs
{
    public static class ComEvents
    {
        public static TEvents CreateProvider<TEvents>(object container) where TEvents : class
        {
            ComEventInterfaceAttribute attribute = typeof(TEvents).GetCustomAttribute<ComEventInterfaceAttribute>();
            return (TEvents)Activator.CreateInstance(attribute.EventProvider, container);
        }
    }
}
