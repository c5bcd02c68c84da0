/*
 * Bridges the control's outgoing _DSRVEvents calls to managed delegates. _DSRVEvents_EventProvider
 * wraps the object's IConnectionPointContainer. The first add_ call looks up the event connection
 * point. Each add_ creates a fresh _DSRVEvents_SinkHelper holding that one delegate, registers it
 * with Advise and records the cookie. The component then calls every sink's event methods, and
 * each sink forwards only the kind it holds. A remove_ finds the first sink with an equal delegate
 * and unadvises it. Removing the last sink releases the connection point, so the next add_ starts
 * over.
 */
namespace SRVLib
{
    using System;
    using System.Runtime.InteropServices;

    [ClassInterface(ClassInterfaceType.None) ]
    [TypeLibType(TypeLibTypeFlags.FHidden) ]
    public sealed class _DSRVEvents_SinkHelper : _DSRVEvents
    {
        /// <summary>
        /// On any sink the provider creates, exactly one of these four delegates is set and the
        /// other three stay null. The component still calls every event method on the sink, and the
        /// null checks turn the other kinds into no-ops.
        /// </summary>
        public _DSRVEvents_ModifyEventHandler m_ModifyDelegate;
        public _DSRVEvents_FileModeEventHandler m_FileModeDelegate;
        public _DSRVEvents_StartFileEventHandler m_StartFileDelegate;
        public _DSRVEvents_SetTimeEventHandler m_SetTimeDelegate;
        /// <summary>
        /// The cookie that Advise returned for this sink; Unadvise needs it to detach exactly this
        /// sink and no other.
        /// </summary>
        public int m_dwCookie;

        /// <summary>
        /// Called by the component through the _DSRVEvents interface. The delegate runs
        /// synchronously inside that incoming call, on the thread the call arrives on.
        /// </summary>
        public void Modify(int a)
        {
            if (m_ModifyDelegate != null)
            {
                m_ModifyDelegate(a);
            }
        }

        public void FileMode(int a)
        {
            if (m_FileModeDelegate != null)
            {
                m_FileModeDelegate(a);
            }
        }

        public void StartFile(int a)
        {
            if (m_StartFileDelegate != null)
            {
                m_StartFileDelegate(a);
            }
        }

        /// <summary>
        /// The only event method whose value is a float; it is handed to the delegate unchanged.
        /// </summary>
        public void SetTime(float a)
        {
            if (m_SetTimeDelegate != null)
            {
                m_SetTimeDelegate(a);
            }
        }

        /// <summary>
        /// Internal, so only code in this assembly, such as the provider, can create sinks. The
        /// assignments restate the field defaults.
        /// </summary>
        internal _DSRVEvents_SinkHelper()
        {
            m_dwCookie = 0;
            m_ModifyDelegate = null;
            m_FileModeDelegate = null;
            m_StartFileDelegate = null;
            m_SetTimeDelegate = null;
        }
    }

    internal sealed partial class _DSRVEvents_EventProvider : _DSRVEvents_Event, System.IDisposable
    {

        /// <summary>
        /// Set once by the constructor. m_ConnectionPoint and m_aEventSinkHelpers are both null
        /// until the first add_ and are both reset to null when the last sink is removed. That is
        /// why add_ tests m_ConnectionPoint and remove_ tests the list.
        /// </summary>
        private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer _ConnectionPointContainer;
        private System.Collections.ArrayList m_aEventSinkHelpers;
        private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;

        private void _DSRVEvents_EventProvider_Init()
        {
            System.Runtime.InteropServices.ComTypes.IConnectionPoint tmpConnectionPoint = null;
            // The interface id of the outgoing event interface whose connection point is requested
            // from the container.
            System.Guid tmpUUID = new System.Guid(new byte[] { 0x64, 0xDC, 0x74, 0x3C, 0x5F, 0xF8, 0x45, 0x4A, 0x93, 0x00, 0xEC, 0x72, 0xDC, 0x8B, 0x57, 0x62 });

            _ConnectionPointContainer.FindConnectionPoint(ref tmpUUID, out tmpConnectionPoint);
            m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmpConnectionPoint;

            // The list is created after the connection point is stored. If the lookup throws,
            // m_ConnectionPoint stays null and the next add_ repeats the lookup.
            m_aEventSinkHelpers = new System.Collections.ArrayList();
        }

        public void add_Modify(_DSRVEvents_ModifyEventHandler value)
        {
            // Locking on the provider serialises all eight add_ and remove_ accessors, because
            // they share one list and one connection point.
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    _DSRVEvents_EventProvider_Init();
                }

                // One sink per subscription: two handlers, even for the same event, each get their
                // own Advise, cookie and sink, and the component calls each sink separately.
                _DSRVEvents_SinkHelper tmpSinkHelper = new _DSRVEvents_SinkHelper();
                int tmpdwCookie = 0;
                // Advise runs before the delegate is stored. An event fired in between reaches a
                // sink whose delegate is still null and is dropped. If Advise throws, the sink is
                // never added to the list.
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
                tmpSinkHelper.m_dwCookie = tmpdwCookie;
                tmpSinkHelper.m_ModifyDelegate = value;

                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        public void remove_Modify(_DSRVEvents_ModifyEventHandler value)
        {
            lock (this)
            {
                // With no subscriptions, or after the last one was removed, the list is null and
                // the call does nothing; a handler that is not found is also ignored.
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _DSRVEvents_SinkHelper tmpSinkHelper = (_DSRVEvents_SinkHelper)m_aEventSinkHelpers[index];
                            // Delegate equality compares the target and the method, so a handler
                            // built again from the same instance and method matches. Only the
                            // first match is removed, so a handler added twice needs two removals.
                            if (tmpSinkHelper.m_ModifyDelegate != null && tmpSinkHelper.m_ModifyDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);

                                // count is the size before RemoveAt, so count <= 1 means the list
                                // has just become empty. For example, with one Modify sink count
                                // is 1, so the connection point is released, both fields are
                                // cleared, and the next add_ runs _DSRVEvents_EventProvider_Init
                                // again.
                                if (count <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index += 1;
                        } while (index < count);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_Modify, but the handler is stored in m_FileModeDelegate, sharing the
        /// one list and connection point.
        /// </summary>
        public void add_FileMode(_DSRVEvents_FileModeEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    _DSRVEvents_EventProvider_Init();
                }

                _DSRVEvents_SinkHelper tmpSinkHelper = new _DSRVEvents_SinkHelper();
                int tmpdwCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
                tmpSinkHelper.m_dwCookie = tmpdwCookie;
                tmpSinkHelper.m_FileModeDelegate = value;

                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Same search and cleanup as remove_Modify, matching on m_FileModeDelegate.
        /// </summary>
        public void remove_FileMode(_DSRVEvents_FileModeEventHandler value)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _DSRVEvents_SinkHelper tmpSinkHelper = (_DSRVEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (tmpSinkHelper.m_FileModeDelegate != null && tmpSinkHelper.m_FileModeDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);

                                if (count <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index += 1;
                        } while (index < count);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_Modify, storing the handler in m_StartFileDelegate.
        /// </summary>
        public void add_StartFile(_DSRVEvents_StartFileEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    _DSRVEvents_EventProvider_Init();
                }

                _DSRVEvents_SinkHelper tmpSinkHelper = new _DSRVEvents_SinkHelper();
                int tmpdwCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
                tmpSinkHelper.m_dwCookie = tmpdwCookie;
                tmpSinkHelper.m_StartFileDelegate = value;

                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Same as remove_Modify, matching on m_StartFileDelegate; the last sink of any kind
        /// releases the shared connection point.
        /// </summary>
        public void remove_StartFile(_DSRVEvents_StartFileEventHandler value)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _DSRVEvents_SinkHelper tmpSinkHelper = (_DSRVEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (tmpSinkHelper.m_StartFileDelegate != null && tmpSinkHelper.m_StartFileDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);

                                if (count <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index += 1;
                        } while (index < count);
                    }
                }
            }
        }

        /// <summary>
        /// Same steps as add_Modify, storing the float-valued handler in m_SetTimeDelegate.
        /// </summary>
        public void add_SetTime(_DSRVEvents_SetTimeEventHandler value)
        {
            lock (this)
            {
                if (m_ConnectionPoint == null)
                {
                    _DSRVEvents_EventProvider_Init();
                }

                _DSRVEvents_SinkHelper tmpSinkHelper = new _DSRVEvents_SinkHelper();
                int tmpdwCookie = 0;
                m_ConnectionPoint.Advise(tmpSinkHelper, out tmpdwCookie);
                tmpSinkHelper.m_dwCookie = tmpdwCookie;
                tmpSinkHelper.m_SetTimeDelegate = value;

                m_aEventSinkHelpers.Add(tmpSinkHelper);
            }
        }

        /// <summary>
        /// Same as remove_Modify, matching on m_SetTimeDelegate.
        /// </summary>
        public void remove_SetTime(_DSRVEvents_SetTimeEventHandler value)
        {
            lock (this)
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int index = 0;
                    if (0 < count)
                    {
                        do
                        {
                            _DSRVEvents_SinkHelper tmpSinkHelper = (_DSRVEvents_SinkHelper)m_aEventSinkHelpers[index];
                            if (tmpSinkHelper.m_SetTimeDelegate != null && tmpSinkHelper.m_SetTimeDelegate.Equals(value))
                            {
                                m_aEventSinkHelpers.RemoveAt(index);
                                m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);

                                if (count <= 1)
                                {
                                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            index += 1;
                        } while (index < count);
                    }
                }
            }
        }

        /// <summary>
        /// ContainerObject must implement IConnectionPointContainer or the cast throws. No
        /// connection point is looked up and nothing is advised until the first add_.
        /// </summary>
        public _DSRVEvents_EventProvider(object ContainerObject)
        {
            _ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)ContainerObject;
        }

        /// <summary>
        /// Runs Finalize directly and then suppresses the finaliser, so the same cleanup is not
        /// repeated during garbage collection.
        /// </summary>
        public void Dispose()
        {
            Finalize();
            System.GC.SuppressFinalize(this);
        }
    }
}
