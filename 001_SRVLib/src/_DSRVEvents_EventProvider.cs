#pragma warning disable CS0465

namespace SRVLib
{
    /// <summary>
    /// The _DSRVEvents_Event side of the event provider: each event's add and remove go to the
    /// add_ and remove_ methods in _DSRVEvents_SinkHelper.cs.
    /// </summary>
    internal sealed partial class _DSRVEvents_EventProvider
    {
        event _DSRVEvents_ModifyEventHandler _DSRVEvents_Event.Modify
        {
            add { add_Modify(value); }
            remove { remove_Modify(value); }
        }

        event _DSRVEvents_FileModeEventHandler _DSRVEvents_Event.FileMode
        {
            add { add_FileMode(value); }
            remove { remove_FileMode(value); }
        }

        event _DSRVEvents_StartFileEventHandler _DSRVEvents_Event.StartFile
        {
            add { add_StartFile(value); }
            remove { remove_StartFile(value); }
        }

        event _DSRVEvents_SetTimeEventHandler _DSRVEvents_Event.SetTime
        {
            add { add_SetTime(value); }
            remove { remove_SetTime(value); }
        }

        /// <summary>
        /// Unadvises every helper still in the list and releases the connection point, as the
        /// last remove_ does. Nothing happens when no handler was added. A destructor can't be
        /// called by name, so Dispose calls this plain method.
        /// </summary>
        public void Finalize()
        {
            lock (this)
            {
                if (m_ConnectionPoint != null)
                {
                    foreach (_DSRVEvents_SinkHelper tmpSinkHelper in m_aEventSinkHelpers)
                    {
                        m_ConnectionPoint.Unadvise(tmpSinkHelper.m_dwCookie);
                    }
                    System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
                    m_ConnectionPoint = null;
                    m_aEventSinkHelpers = null;
                }
            }
        }
    }
}
