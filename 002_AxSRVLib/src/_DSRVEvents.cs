#pragma warning disable 1591

namespace AxSRVLib {
    
    
    /// <summary>
    /// Представляет метод, который будет обрабатывать событие _DSRVEvents_ModifyEvent.
    /// </summary>
    /// <param name="sender">Объект, являющийся источником события.</param>
    /// <param name="e">Объект _DSRVEvents_ModifyEvent, содержащий данные события.</param>
    public delegate void _DSRVEvents_ModifyEventHandler(object sender, _DSRVEvents_ModifyEvent e);
    
    /// <summary>
    /// Представляет метод, который будет обрабатывать событие _DSRVEvents_FileModeEvent.
    /// </summary>
    /// <param name="sender">Объект, являющийся источником события.</param>
    /// <param name="e">Объект _DSRVEvents_FileModeEvent, содержащий данные события.</param>
    public delegate void _DSRVEvents_FileModeEventHandler(object sender, _DSRVEvents_FileModeEvent e);
    
    /// <summary>
    /// Представляет метод, который будет обрабатывать событие _DSRVEvents_StartFileEvent.
    /// </summary>
    /// <param name="sender">Объект, являющийся источником события.</param>
    /// <param name="e">Объект _DSRVEvents_StartFileEvent, содержащий данные события.</param>
    public delegate void _DSRVEvents_StartFileEventHandler(object sender, _DSRVEvents_StartFileEvent e);
    
    /// <summary>
    /// Представляет метод, который будет обрабатывать событие _DSRVEvents_SetTimeEvent.
    /// </summary>
    /// <param name="sender">Объект, являющийся источником события.</param>
    /// <param name="e">Объект _DSRVEvents_SetTimeEvent, содержащий данные события.</param>
    public delegate void _DSRVEvents_SetTimeEventHandler(object sender, _DSRVEvents_SetTimeEvent e);
}

#pragma warning restore 1591
