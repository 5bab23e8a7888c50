/*
 * Tests that the event provider behind _IGxPictureEvents_Event subscribes handlers through a
 * connection point and forwards sink calls to the right delegates. Point acts as both the
 * container and the point. It records the interface id it is asked for, every advised sink by
 * cookie, and every cookie passed to Unadvise. Events builds the provider from the attribute the
 * same way the runtime does. Each test then fires calls through the stored sinks and checks which
 * handlers ran and which cookies were unadvised. Every test makes a fresh Point, so cookies start
 * at 101.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Runtime.InteropServices.ComTypes;
using GxPictureLib;
using Xunit;

namespace DesktopTests
{
    public class GxPictureLibTests
    {
        // Managed stand-in for the control's connection point container and its one point.
        class Point : IConnectionPointContainer, IConnectionPoint
        {
            /// <summary>
            /// Advised sinks keyed by their cookie; Fire calls into exactly these.
            /// </summary>
            public readonly Dictionary<int, object> Sinks = new Dictionary<int, object>();
            /// <summary>
            /// Every cookie passed to Unadvise, in call order, including ones already removed.
            /// </summary>
            public readonly List<int> Unadvised = new List<int>();
            /// <summary>
            /// Interface id from the last FindConnectionPoint, echoed back by
            /// GetConnectionInterface.
            /// </summary>
            public Guid Asked;
            /// <summary>
            /// Pre-incremented in Advise, so the first cookie is 101 and the second 102; it only
            /// grows, so Sinks.Add never meets a duplicate key.
            /// </summary>
            int next = 100;

            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { Asked = riid; ppCP = this; }
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
            public void GetConnectionInterface(out Guid pIID) { pIID = Asked; }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { ppCPC = this; }
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++next; Sinks.Add(pdwCookie, pUnkSink); }
            public void Unadvise(int dwCookie) { Unadvised.Add(dwCookie); Sinks.Remove(dwCookie); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }

            /// <summary>
            /// ToList snapshots the sinks so a handler that unadvises while firing does not alter
            /// the dictionary being enumerated; a sink not implementing _IGxPictureEvents makes the
            /// cast throw.
            /// </summary>
            public void Fire(Action<_IGxPictureEvents> call) { foreach (_IGxPictureEvents s in Sinks.Values.ToList()) call(s); }
        }

        // Creates the provider the way the runtime does for a COM object's events.
        static _IGxPictureEvents_Event Events(Point point)
        {
            // EventProvider names the type that implements the event interface; its constructor
            // takes the connection point container, here the Point.
            var attr = (ComEventInterfaceAttribute)typeof(_IGxPictureEvents_Event).GetCustomAttributes(typeof(ComEventInterfaceAttribute), false)[0];
            return (_IGxPictureEvents_Event)Activator.CreateInstance(attr.EventProvider, point);
        }

        [Fact]
        public void AddedHandlerIsAdvisedAndGetsTheCallbackArguments()
        {
            var point = new Point();
            string got = null;
            // Adding the first handler is what makes the provider look up the point and advise a
            // sink; nothing is asked of Point before this.
            Events(point).ImageReadyFile += (name, modality, pos, source) => got = name + "|" + modality + "|" + pos + "|" + source;

            Assert.Equal(typeof(_IGxPictureEvents).GUID, point.Asked);
            Assert.Single(point.Sinks);
            point.Fire(s => s.ImageReadyFile("/img/1.tif", "IO", 3, 10));
            Assert.Equal("/img/1.tif|IO|3|10", got);
        }

        [Fact]
        public void HandlersForDifferentEventsStayApart()
        {
            var point = new Point();
            var events = Events(point);
            var errors = new List<int>();
            var states = new List<short>();
            events.ErrorDetected += errors.Add;
            events.ControlStateChange += states.Add;

            point.Fire(s => s.ErrorDetected(7));
            point.Fire(s => s.ControlStateChange(2));

            // One sink per added handler, even on the same provider, so two events give cookies
            // 101 and 102.
            Assert.Equal(2, point.Sinks.Count);
            Assert.Equal(new[] { 7 }, errors);
            Assert.Equal(new short[] { 2 }, states);
        }

        [Fact]
        public void RemovingOneOfTwoUnadvisesOnlyThatOne()
        {
            var point = new Point();
            var events = Events(point);
            var errors = new List<int>();
            var carousels = new List<short>();
            _IGxPictureEvents_ErrorDetectedEventHandler onError = errors.Add;
            _IGxPictureEvents_CarouselDetectedEventHandler onCarousel = carousels.Add;
            events.ErrorDetected += onError;
            events.CarouselDetected += onCarousel;
            // The ErrorDetected handler was advised first, so its cookie is taken as the first
            // key.
            int errorCookie = point.Sinks.Keys.First();

            // A delegate that was never added matches no sink, so removing it unadvises nothing.
            events.ErrorDetected -= (_IGxPictureEvents_ErrorDetectedEventHandler)(e => { });
            Assert.Empty(point.Unadvised);

            // Only the sink holding this exact delegate is unadvised; the CarouselDetected sink
            // stays advised and still delivers 4 below.
            events.ErrorDetected -= onError;
            Assert.Equal(new[] { errorCookie }, point.Unadvised);
            point.Fire(s => { s.ErrorDetected(1); s.CarouselDetected(4); });
            Assert.Empty(errors);
            Assert.Equal(new short[] { 4 }, carousels);
        }

        [Fact]
        public void RemovingTheLastUnadvisesItAndReleasesThePoint()
        {
            var point = new Point();
            var events = Events(point);
            _IGxPictureEvents_EndingScanEventHandler onEnd = () => { };
            events.EndingScan += onEnd;
            int cookie = point.Sinks.Keys.Single();

            // The release is Marshal.ReleaseComObject, which a managed (non-COM) point refuses on
            // .NET and Mono alike; it comes after the Unadvise.
            var ex = Assert.Throws<ArgumentException>(() => events.EndingScan -= onEnd);
            // The parameter name ties the exception to the release call rather than to another
            // argument check.
            Assert.Equal("o", ex.ParamName);
            // The cookie was unadvised and the sink dropped before the release threw.
            Assert.Equal(new[] { cookie }, point.Unadvised);
            Assert.Empty(point.Sinks);
        }
    }
}
