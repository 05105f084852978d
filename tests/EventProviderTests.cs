/*
 * Tests wrap ConnectionPoint stubs with ComEvents.CreateProvider, subscribe and unsubscribe
 * through the generated event interfaces, and raise events by calling the advised sinks through
 * Raise. They read Count as the number of sinks still advised, which shows whether += and -=
 * advised and unadvised as expected.
 */
using System;
using System.Runtime.InteropServices;
using LCCoreLib;
using Stubs;

namespace Tests
{
    /// <summary>Handlers on both event interfaces, through the providers as the runtime creates them.</summary>
    public class EventProviderTests
    {
        [Fact]
        public void HandlerGetsOnlyItsOwnEventWithTheRaisedArguments()
        {
            var source = new ConnectionPoint<_ILCCaptureDeviceEvents>();
            var events = ComEvents.CreateProvider<_ILCCaptureDeviceEvents_Event>(source);
            var device = new object();
            (object, int, int) error = default;
            int statusCalls = 0;
            // Each handler records its arguments so the test can check which handlers ran and what
            // they received.
            events.OnError += (d, code, parameter) => error = (d, code, parameter);
            events.OnChangeStatus += (d, status) => statusCalls++;

            source.Raise(sink => sink.OnError(device, (int)ErrorCode.CaptureActionRecErrorInvalidArgument, 7));

            Assert.Equal((device, (int)ErrorCode.CaptureActionRecErrorInvalidArgument, 7), error);
            Assert.Equal(0, statusCalls);
        }

        [Fact]
        public void HandlerAddedTwiceRunsTwiceAndEachRemovalUnadvisesOne()
        {
            var source = new ConnectionPoint<_ILCCaptureManagerEvents>();
            var events = ComEvents.CreateProvider<_ILCCaptureManagerEvents_Event>(source);
            int saves = 0;
            // The same delegate instance is added twice, so the first Raise counts 2, and after
            // one removal the second Raise counts 1 more, totalling 3.
            _ILCCaptureManagerEvents_OnSaveEventHandler onSave = () => saves++;
            events.OnSave += onSave;
            events.OnSave += onSave;

            source.Raise(sink => sink.OnSave());
            events.OnSave -= onSave;
            source.Raise(sink => sink.OnSave());

            Assert.Equal(3, saves);
            // The last removal unadvises the sink, then releases the point, which only a COM object accepts.
            Assert.ThrowsAny<Exception>(() => events.OnSave -= onSave);
            // Count is 0 even though the removal threw, so the unadvise ran before the failing
            // release.
            Assert.Equal(0, source.Count);
        }

        [Fact]
        public void RemovingHandlerNeverAddedChangesNothing()
        {
            var source = new ConnectionPoint<_ILCCaptureManagerEvents>();
            var events = ComEvents.CreateProvider<_ILCCaptureManagerEvents_Event>(source);
            int loads = 0;
            // Each lambda is a new delegate instance, so neither this removal nor the one two
            // lines down matches the handler that was added.
            events.OnLoad -= () => loads++;
            events.OnLoad += () => loads++;
            events.OnLoad -= () => { };
            events.OnSave -= () => loads++;

            source.Raise(sink => sink.OnLoad());

            Assert.Equal(1, loads);
            Assert.Equal(1, source.Count);
        }

        [Fact]
        public void SourceWithoutTheEventsConnectionPointRefusesSubscription()
        {
            var source = new ConnectionPoint<_ILCCaptureManagerEvents>();
            // The provider expects device events but the source only offers manager events, so the
            // first += must fail.
            var events = ComEvents.CreateProvider<_ILCCaptureDeviceEvents_Event>(source);

            var error = Assert.Throws<COMException>(() => events.OnStartRec += d => { });

            // The HRESULT from the failed subscription surfaces as ErrorCode, and no sink is left
            // advised.
            Assert.Equal(unchecked((int)0x80040200), error.ErrorCode);
            Assert.Equal(0, source.Count);
        }

        [Fact]
        public void DisposeUnadvisesEverySink()
        {
            var source = new ConnectionPoint<_ILCCaptureDeviceEvents>();
            var events = ComEvents.CreateProvider<_ILCCaptureDeviceEvents_Event>(source);
            int calls = 0;
            events.OnStartRec += d => calls++;
            events.OnEndRec += d => calls++;

            ((IDisposable)events).Dispose();
            // After Dispose, raising both events must reach neither handler.
            source.Raise(sink => { sink.OnStartRec(null); sink.OnEndRec(null); });

            Assert.Equal(0, calls);
            Assert.Equal(0, source.Count);
        }
    }
}
