/*
 * Connects .NET handlers to a COM picture control's outgoing events, and declares a COM
 * device-list class and an enum of acquisition sources. Each handler added through
 * _IGxPictureEvents_EventProvider gets its own _IGxPictureEvents_SinkHelper, which is registered
 * with the control's connection point by Advise. When the control fires a callback on that sink,
 * the sink calls its one stored delegate. The provider looks up the connection point on the first
 * add, keeps the sinks in a list under a lock on itself, and releases the connection point after
 * the last remove, so a later add connects again.
 */
namespace GxPictureLib
{
    /// <summary>
    /// FHidden keeps the class out of type-library browsers, and ClassInterfaceType.None makes COM
    /// see only the _IGxPictureEvents interface it implements. Each instance serves one
    /// subscription: the provider sets exactly one delegate field below, so every other callback on
    /// that instance finds null and returns without doing anything.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public sealed class _IGxPictureEvents_SinkHelper : _IGxPictureEvents
    {
        /// <summary>
        /// Target of the ImageReady callback, and null unless add_ImageReady created this sink. The
        /// other delegate fields follow the same rule for their own events, and each remove_*
        /// method matches a sink by comparing only the field for its event.
        /// </summary>
        public _IGxPictureEvents_ImageReadyEventHandler m_ImageReadyDelegate;
        public _IGxPictureEvents_ErrorDetectedEventHandler m_ErrorDetectedDelegate;
        public _IGxPictureEvents_CarouselDetectedEventHandler m_CarouselDetectedDelegate;
        public _IGxPictureEvents_StartNewImageSetEventHandler m_StartNewImageSetDelegate;
        public _IGxPictureEvents_EndNewImageSetEventHandler m_EndNewImageSetDelegate;
        public _IGxPictureEvents_ControlStateChangeEventHandler m_ControlStateChangeDelegate;
        public _IGxPictureEvents_StartingScanEventHandler m_StartingScanDelegate;
        public _IGxPictureEvents_EndingScanEventHandler m_EndingScanDelegate;
        public _IGxPictureEvents_ImageReadyFileEventHandler m_ImageReadyFileDelegate;
        /// <summary>
        /// Connection cookie returned by Advise when the sink was registered; remove_* hands it
        /// back to Unadvise to end this sink's connection. It is 0 until the provider sets it after
        /// Advise returns.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Forwards all four arguments unchanged: the picture as an IPictureDisp and AcquireSource
        /// as a plain int, so any mapping to GxAcqusitionSource is the handler's job.
        /// </summary>
        public void ImageReady(stdole.IPictureDisp Image, short Pages, int AcquireSource, int ReasonCode)
        {
            // Reading the field once into a local means the null test and the call use the same
            // delegate, even if another thread clears or replaces the field in between.
            _IGxPictureEvents_ImageReadyEventHandler d = this.m_ImageReadyDelegate;
            if (d != null)
            {
                d(Image, Pages, AcquireSource, ReasonCode);
            }
        }

        /// <summary>
        /// The error code is passed on exactly as the control sends it; nothing is translated or
        /// filtered here.
        /// </summary>
        public void ErrorDetected(int ErrorCode)
        {
            _IGxPictureEvents_ErrorDetectedEventHandler d = this.m_ErrorDetectedDelegate;
            if (d != null)
            {
                d(ErrorCode);
            }
        }

        /// <summary>
        /// Sectors arrives as a short and is passed on as a short.
        /// </summary>
        public void CarouselDetected(short Sectors)
        {
            _IGxPictureEvents_CarouselDetectedEventHandler d = this.m_CarouselDetectedDelegate;
            if (d != null)
            {
                d(Sectors);
            }
        }

        public void StartNewImageSet(int BaseImageType)
        {
            _IGxPictureEvents_StartNewImageSetEventHandler d = this.m_StartNewImageSetDelegate;
            if (d != null)
            {
                d(BaseImageType);
            }
        }

        /// <summary>
        /// This callback and the two scan callbacks below carry no arguments; the handler only
        /// learns that the event happened.
        /// </summary>
        public void EndNewImageSet()
        {
            _IGxPictureEvents_EndNewImageSetEventHandler d = this.m_EndNewImageSetDelegate;
            if (d != null)
            {
                d();
            }
        }

        public void ControlStateChange(short State)
        {
            _IGxPictureEvents_ControlStateChangeEventHandler d = this.m_ControlStateChangeDelegate;
            if (d != null)
            {
                d(State);
            }
        }

        public void StartingScan()
        {
            _IGxPictureEvents_StartingScanEventHandler d = this.m_StartingScanDelegate;
            if (d != null)
            {
                d();
            }
        }

        public void EndingScan()
        {
            _IGxPictureEvents_EndingScanEventHandler d = this.m_EndingScanDelegate;
            if (d != null)
            {
                d();
            }
        }

        /// <summary>
        /// Unlike ImageReady, no picture object is passed; Pathname and Filename arrive as two
        /// separate strings, so a handler that needs one full path must join them itself.
        /// </summary>
        public void ImageReadyFile(string Pathname, string Filename, short Pages, int AcquireSource)
        {
            _IGxPictureEvents_ImageReadyFileEventHandler d = this.m_ImageReadyFileDelegate;
            if (d != null)
            {
                d(Pathname, Filename, Pages, AcquireSource);
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly creates sinks. Every delegate starts null and
        /// the cookie starts at 0; the provider fills in the cookie and one delegate right after
        /// Advise.
        /// </summary>
        internal _IGxPictureEvents_SinkHelper()
        {
            this.m_dwCookie = 0;
            this.m_ImageReadyDelegate = null;
            this.m_ErrorDetectedDelegate = null;
            this.m_CarouselDetectedDelegate = null;
            this.m_StartNewImageSetDelegate = null;
            this.m_EndNewImageSetDelegate = null;
            this.m_ControlStateChangeDelegate = null;
            this.m_StartingScanDelegate = null;
            this.m_EndingScanDelegate = null;
            this.m_ImageReadyFileDelegate = null;
        }
    }

    internal sealed partial class _IGxPictureEvents_EventProvider : _IGxPictureEvents_Event, System.IDisposable
    {
        /// <summary>
        /// Set once by the constructor; Init asks it for the connection point each time the
        /// provider goes from no subscriptions to one.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Every live sink, one per added handler, in the order added. It is created in Init and
        /// set to null on the last remove, together with m_ConnectionPoint.
        /// </summary>
        private System.Collections.ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Null means not connected; each add_* method checks this to decide whether Init must run
        /// first.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        /// <summary>
        /// Must run under the provider's lock, after the constructor has set the container. It gets
        /// the connection point for the event interface and starts an empty sink list; it registers
        /// no sink itself.
        /// </summary>
        private void Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint pPoint = null;
            // Interface ID handed to FindConnectionPoint; it must name the same event interface
            // the sinks implement, since Advise passes each sink to the connection point found
            // here.
            System.Guid iidInterface = typeof(_IGxPictureEvents).GUID;
            // The ComTypes declaration returns void, so a failing HRESULT is thrown as an
            // exception; the assignment below is then skipped, m_ConnectionPoint stays null, and
            // the next add calls Init again.
            this.m_ConnectionPointContainer.FindConnectionPoint(ref iidInterface, out pPoint);
            this.m_ConnectionPoint = pPoint;
            this.m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        /// <summary>
        /// Connects if needed, then registers a new sink for this one handler. Adding the same
        /// handler twice creates two sinks with two cookies, so the handler runs twice for each
        /// event.
        /// </summary>
        public void add_ImageReady(_IGxPictureEvents_ImageReadyEventHandler handler)
        {
            // Locking on the provider serializes every add and remove here, so Init runs at most
            // once per connection and these methods never change the list concurrently.
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                // Advise registers the sink before its delegate is set; a callback in that gap
                // finds a null delegate and is dropped. If Advise throws, the sink never reaches
                // the list, so the list holds only sinks with cookies.
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_ImageReadyDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Removes at most one sink: the first whose ImageReady delegate equals handler under
        /// delegate equality (same target and method). A handler that was never added, or a call
        /// while not connected, does nothing.
        /// </summary>
        public void remove_ImageReady(_IGxPictureEvents_ImageReadyEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    // Taking count before the loop is sound because the loop breaks right after
                    // its only RemoveAt.
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ImageReadyDelegate != null) && helper.m_ImageReadyDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            // count is the size before removal, so count <= 1 means the list is
                            // now empty. Example: with two handlers added, the first removal sees
                            // count 2 and keeps the connection; the second sees count 1, releases
                            // the connection point, and nulls both fields, returning the provider
                            // to its starting state.
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Same connect-and-advise steps as add_ImageReady; the sink made here carries only the
        /// ErrorDetected delegate.
        /// </summary>
        public void add_ErrorDetected(_IGxPictureEvents_ErrorDetectedEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_ErrorDetectedDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Same matching and last-sink release as remove_ImageReady, comparing only ErrorDetected
        /// delegates, so sinks added for other events are never picked here.
        /// </summary>
        public void remove_ErrorDetected(_IGxPictureEvents_ErrorDetectedEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ErrorDetectedDelegate != null) && helper.m_ErrorDetectedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sink made here forwards only CarouselDetected and its Sectors count.
        /// </summary>
        public void add_CarouselDetected(_IGxPictureEvents_CarouselDetectedEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_CarouselDetectedDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Matches on the CarouselDetected delegate; the release after the last sink still applies,
        /// whichever events the earlier sinks served.
        /// </summary>
        public void remove_CarouselDetected(_IGxPictureEvents_CarouselDetectedEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_CarouselDetectedDelegate != null) && helper.m_CarouselDetectedDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sink made here forwards only StartNewImageSet with its BaseImageType.
        /// </summary>
        public void add_StartNewImageSet(_IGxPictureEvents_StartNewImageSetEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_StartNewImageSetDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Matches only StartNewImageSet delegates and removes at most one sink per call.
        /// </summary>
        public void remove_StartNewImageSet(_IGxPictureEvents_StartNewImageSetEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_StartNewImageSetDelegate != null) && helper.m_StartNewImageSetDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sink made here forwards only EndNewImageSet, which has no arguments.
        /// </summary>
        public void add_EndNewImageSet(_IGxPictureEvents_EndNewImageSetEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_EndNewImageSetDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Matches only EndNewImageSet delegates; with no match, the connection stays as it was.
        /// </summary>
        public void remove_EndNewImageSet(_IGxPictureEvents_EndNewImageSetEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_EndNewImageSetDelegate != null) && helper.m_EndNewImageSetDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sink made here forwards only ControlStateChange and its State value.
        /// </summary>
        public void add_ControlStateChange(_IGxPictureEvents_ControlStateChangeEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_ControlStateChangeDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Matches only ControlStateChange delegates, removing the earliest added match first.
        /// </summary>
        public void remove_ControlStateChange(_IGxPictureEvents_ControlStateChangeEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ControlStateChangeDelegate != null) && helper.m_ControlStateChangeDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sink made here forwards only StartingScan.
        /// </summary>
        public void add_StartingScan(_IGxPictureEvents_StartingScanEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_StartingScanDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Matches only StartingScan delegates; the sink list is shared by all events, so count
        /// covers sinks for every event.
        /// </summary>
        public void remove_StartingScan(_IGxPictureEvents_StartingScanEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_StartingScanDelegate != null) && helper.m_StartingScanDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sink made here forwards only EndingScan.
        /// </summary>
        public void add_EndingScan(_IGxPictureEvents_EndingScanEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_EndingScanDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Matches only EndingScan delegates, with the same last-sink release as the others.
        /// </summary>
        public void remove_EndingScan(_IGxPictureEvents_EndingScanEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_EndingScanDelegate != null) && helper.m_EndingScanDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The sink made here forwards only ImageReadyFile with its path, file name, page count and
        /// source.
        /// </summary>
        public void add_ImageReadyFile(_IGxPictureEvents_ImageReadyFileEventHandler handler)
        {
            lock (this)
            {
                if (this.m_ConnectionPoint == null)
                {
                    this.Init();
                }
                _IGxPictureEvents_SinkHelper item = new _IGxPictureEvents_SinkHelper();
                int pdwCookie = 0;
                this.m_ConnectionPoint.Advise(item, out pdwCookie);
                item.m_dwCookie = pdwCookie;
                item.m_ImageReadyFileDelegate = handler;
                this.m_aEventSinkHelpers.Add(item);
            }
        }

        /// <summary>
        /// Matches only ImageReadyFile delegates; once this removes the last sink of any kind, the
        /// next add of any event calls Init again.
        /// </summary>
        public void remove_ImageReadyFile(_IGxPictureEvents_ImageReadyFileEventHandler handler)
        {
            lock (this)
            {
                if (this.m_aEventSinkHelpers != null)
                {
                    int count = this.m_aEventSinkHelpers.Count;
                    for (int i = 0; i < count; i++)
                    {
                        _IGxPictureEvents_SinkHelper helper = (_IGxPictureEvents_SinkHelper) this.m_aEventSinkHelpers[i];
                        if ((helper.m_ImageReadyFileDelegate != null) && helper.m_ImageReadyFileDelegate.Equals(handler))
                        {
                            this.m_aEventSinkHelpers.RemoveAt(i);
                            this.m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                            if (count <= 1)
                            {
                                System.Runtime.InteropServices.Marshal.ReleaseComObject(this.m_ConnectionPoint);
                                this.m_ConnectionPoint = null;
                                this.m_aEventSinkHelpers = null;
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the container; nothing is connected until the first add. The cast throws
        /// InvalidCastException if the object does not expose IConnectionPointContainer.
        /// </summary>
        public _IGxPictureEvents_EventProvider(object container)
        {
            this.m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer) container;
        }

        public void Dispose()
        {
            // Gets Object.Finalize by reflection and invokes it on this instance; Finalize is
            // virtual, so the call reaches this class's own override if one exists, running that
            // cleanup now.
            typeof(object).GetMethod("Finalize", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic).Invoke(this, null);
            // Stops the garbage collector from running the finalizer a second time.
            System.GC.SuppressFinalize(this);
        }
    }

    /// <summary>
    /// ComImport class: new DeviceListClass() creates the COM object registered under this CLSID,
    /// and the extern InternalCall methods below have no managed bodies; the runtime routes them to
    /// that object.
    /// </summary>
    [System.Runtime.InteropServices.ComImport, System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None), System.Runtime.InteropServices.Guid("260266B0-8A45-4151-ACDD-F5DF9FF0573E"), System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    public class DeviceListClass : _IGxDeviceList, DeviceList
    {
        /// <summary>
        /// DispIds 3, 4 and 5 fix the dispatch IDs. Each getter takes a short device index and gets
        /// back a BSTR marshalled into a .NET string. The valid index range, and what an index
        /// outside it returns, are decided by the COM object, not checked here.
        /// </summary>
        [System.Runtime.InteropServices.DispId(3), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_DeviceName([System.Runtime.InteropServices.In] short Index);
        /// <summary>
        /// Index is marked [In] and passed by value, so nothing is written back to the caller.
        /// </summary>
        [System.Runtime.InteropServices.DispId(4), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_Modality([System.Runtime.InteropServices.In] short Index);
        [System.Runtime.InteropServices.DispId(5), System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [return: System.Runtime.InteropServices.MarshalAs(System.Runtime.InteropServices.UnmanagedType.BStr)]
        public virtual extern string get_FriendlyName([System.Runtime.InteropServices.In] short Index);
    }

    /// <summary>
    /// Values are not in declaration order, and an integer from the COM side must match them when
    /// cast to this type, so keep each value as assigned when editing. Zero is UNKNOWN, so
    /// default(GxAcqusitionSource) reads as unknown.
    /// </summary>
    public enum GxAcqusitionSource
    {
        GXIMAGE_ACQUSITION_UNKNOWN = 0,
        GXIMAGE_ACQUSITION_DENOPTIX = 1,
        GXIMAGE_ACQUSITION_DIGEXAM = 8,
        GXIMAGE_ACQUSITION_DPI = 5,
        GXIMAGE_ACQUSITION_DUMMY = 6,
        GXIMAGE_ACQUSITION_DDE = 4,
        GXIMAGE_ACQUSITION_EHD = 7,
        GXIMAGE_ACQUSITION_FWT = 3,
        GXIMAGE_ACQUSITION_GXS700 = 10,
        GXIMAGE_ACQUSITION_QUADSCANNER = 9,
        /// <summary>
        /// Together the members use every value from 0 through 10 exactly once; a larger integer
        /// cast to this type has no named member.
        /// </summary>
        GXIMAGE_ACQUSITION_VISUALIX = 2
    }
}
