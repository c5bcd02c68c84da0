/*
 * Declares the COM interop types for a dispatch-only server object and the events it raises, so
 * managed code can create it, call it and subscribe to it. Warning CS0108, which reports a member
 * hiding an inherited member without the new keyword, is switched off for everything below it.
 * _DSRV carries the callable methods, _DSRVEvents the calls the server makes back, and SRV joins
 * _DSRV with the event-style view _DSRVEvents_Event. Each call is late-bound through IDispatch by
 * its DispId, so the numbers must match the server's type library while the declaration order does
 * not matter.
 */
#pragma warning disable CS0108

namespace SRVLib
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// Outgoing dispinterface: InterfaceType 2 is InterfaceIsIDispatch and TypeLibType 4096 is
    /// FDispatchable, so the server reaches a sink by calling IDispatch::Invoke with DispIds 1 to 4
    /// rather than through a vtable.
    /// </summary>
    [ComImport()]
    [TypeLibType(((short)(4096)))]
    [Guid("3C74DC64-F85F-4A45-9300-EC72DC8B5762")]
    [InterfaceType(((short)(2)))]
    public interface _DSRVEvents
    {
        /// <summary>
        /// InternalCall with MethodCodeType.Runtime means no managed body exists; the runtime's COM
        /// stub forwards the call, and the same holds for every method in both interfaces.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void Modify(int GlobalPar);
        
        /// <summary>
        /// The argument comes through as a plain int; its meaning is left to the server and to the
        /// subscribed handler.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void FileMode(int Reading);
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void StartFile(int Start);
        
        /// <summary>
        /// Unlike the other three callbacks, this one carries a float rather than an int.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void SetTime(float gltime);
    }

    /// <summary>
    /// Shares its GUID with SRV, so casting the created object to either type reaches the same COM
    /// interface; only SRV adds the events.
    /// </summary>
    [ComImport()]
    [TypeLibType(((short)(4096)))]
    [Guid("529AF474-3C0A-4E7F-BB67-01B644C368C7")]
    [InterfaceType(((short)(2)))]
    public interface _DSRV
    {
        /// <summary>
        /// DispId -552 is the standard DISPID_ABOUTBOX, which a dispatch caller uses to ask a
        /// control to show its about box.
        /// </summary>
        [DispId(-552)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        void AboutBox();
        
        /// <summary>
        /// The IDispatch argument is passed by reference, so the server can hand back a different
        /// object than the one supplied; the int result comes straight from the server.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int PointAllInfo([MarshalAs(UnmanagedType.IDispatch)] ref object point);
        
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int Connect();
        
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int Disconnect();
        
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        float Frequency(int channel);
        
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int BufferSize();
        
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int NullPointer(int channel, int decade);
        
        [DispId(7)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int QuanChan();
        
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int Pointer(int channel, int decade);
        
        /// <summary>
        /// The BSTR the server returns is turned into a managed string by the interop marshaller,
        /// which then frees the native copy.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Commentary(int channel);
        
        [DispId(10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string Conversion(int channel);
        
        [DispId(11)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        float MaxLevel(int channel);
        
        [DispId(12)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        float MinLevel(int channel);
        
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        float Reference(int channel);
        
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        float CurLevel(int channel);
        
        /// <summary>
        /// DispIds jump from 14 to 23 here and later skip 38, so the numbers cannot be inferred
        /// from position and must be copied as they stand when adding members.
        /// </summary>
        [DispId(23)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int PrusEna(int channel);
        
        [DispId(24)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int TypeAdc(int channel);
        
        [DispId(25)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int NumDSP(int channel);
        
        [DispId(26)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int NumPhChan(int channel);
        
        [DispId(27)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int NumFileUsed(int NumFile);
        
        /// <summary>
        /// The window argument is marshalled as an IUnknown pointer, so whatever object is passed
        /// must be usable from COM.
        /// </summary>
        [DispId(28)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetSrvWin([MarshalAs(UnmanagedType.IUnknown)] object Hwnd);
        
        [DispId(29)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int ConnectDac(int NumberDac);
        
        [DispId(30)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int DisconnectDac(int NumberDac);
        
        [DispId(31)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int TalkAbout(int Param, int Value);
        
        [DispId(32)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        double CurrentTime(int channel);
        
        /// <summary>
        /// data is a by-reference float, so the server writes back into the caller's variable;
        /// channel, decade, time and size travel by value.
        /// </summary>
        [DispId(33)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int GetData(int channel, int decade, double time, int size, ref float data);
        
        [DispId(34)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int QuanDSP();
        
        [DispId(35)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int QuanPhChan(int NumDSP);
        
        /// <summary>
        /// Mirrors GetData without the decade argument; data is again passed by reference rather
        /// than copied one way.
        /// </summary>
        [DispId(36)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int PutData(int channel, double time, int size, ref float data);
        
        [DispId(37)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int DisconnectVrtCh();
        
        [DispId(39)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int ConnectVrtCh(int NumChan);
        
        [DispId(40)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        float ShifLevel(int channel);
        
        [DispId(41)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        [return: MarshalAs(UnmanagedType.BStr)]
        string AFCH(int channel);
        
        /// <summary>
        /// comment and Conversion are by-reference BSTRs, so the server may replace either string,
        /// while the four floats are sent by value and cannot be changed by the call.
        /// </summary>
        [DispId(42)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int VrtChnInfo(int virtchannel, [MarshalAs(UnmanagedType.BStr)] ref string comment, [MarshalAs(UnmanagedType.BStr)] ref string Conversion, float freq, float MaxLevel, float MinLevel, float refer);
        
        [DispId(43)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int NumModule(int channel);
        
        /// <summary>
        /// Zmodule selects the target and OutMask goes through unchanged as a 32-bit int; none of
        /// its bits are checked on this side.
        /// </summary>
        [DispId(44)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetDigOutEnable(int Zmodule, int OutMask);
        
        [DispId(45)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int GetDigOutEnable(int Zmodule);
        
        [DispId(46)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int GetDigInput(int Zmodule);
        
        [DispId(47)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int GetDigOutput(int Zmodule);
        
        [DispId(48)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetDigOutput(int Zmodule, int DigOut);
        
        [DispId(49)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        float GetAttenuation(int channel);
        
        /// <summary>
        /// The attenuator value is a float sent by value; only the int result tells the caller
        /// anything back.
        /// </summary>
        [DispId(50)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetAttenuation(int channel, float attenuator);
        
        [DispId(51)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int MaxQuanChanDac();
        
        [DispId(52)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int IsFreeChanDac(int channel);
        
        [DispId(53)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetChanDac(int channel);
        
        [DispId(54)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int RemChanDac(int channel);
        
        [DispId(55)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int OrderConnected();
        
        [DispId(56)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int GetPWMEnable(int Zmodule);
        
        [DispId(57)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetFreqPWM(int Zmodule, int Rate, int Period);
        
        [DispId(58)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int SetOnDutyPWM(int Zmodule, int channel, int OnDutyPWM, int ShiftPWM);
        
        /// <summary>
        /// data is a by-reference float followed by size, the reverse of the argument order used by
        /// GetData and PutData.
        /// </summary>
        [DispId(59)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int RegulatorPWM(int Zmodule, ref float data, int size);
        
        [DispId(60)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int StartPWM(int Zmodule, int channel);
        
        [DispId(61)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int StopPWM(int Zmodule, int channel);
        
        /// <summary>
        /// Id is a by-reference int, so the identifier comes back through the argument while the
        /// return value is a separate int.
        /// </summary>
        [DispId(62)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int IdChanDac(int channel, ref int Id);
        
        [DispId(63)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int IdChan(int channel, ref int Id);
        
        [DispId(64)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int IdChanVirt(int channel, ref int Id);
        
        [DispId(65)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        float FrequencyDac(int channelDac);
        
        /// <summary>
        /// UnmanagedType.Struct on an object marshals it as a VARIANT, and by reference, so the
        /// server can place a value of any variant type, such as an array, into datvar.
        /// </summary>
        [DispId(66)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int GetDataVar(int channel, int decade, double time, int size, [MarshalAs(UnmanagedType.Struct)] ref object datvar);
        
        /// <summary>
        /// pData is an ordinary int, so the marshaller sends the number as it stands and does
        /// nothing with whatever it may refer to.
        /// </summary>
        [DispId(67)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int GetDataNet(int channel, int decade, double time, int size, int pData);
        
        /// <summary>
        /// Same plain-int handling of pData as GetDataNet, with time and size passed by value.
        /// </summary>
        [DispId(68)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType = MethodCodeType.Runtime)]
        [PreserveSig()]
        int PutDataNet(int channel, double time, int size, int pData);
    }

    /// <summary>
    /// Coclass interface: new SRV() creates SRVClass, which holds the _DSRV methods and the
    /// _DSRVEvents_Event events.
    /// </summary>
    [ComImport()]
    [Guid("529AF474-3C0A-4E7F-BB67-01B644C368C7")]
    [CoClass(typeof(SRVClass))]
    public interface SRV : _DSRV, _DSRVEvents_Event
    {
    }

    /// <summary>
    /// The _DSRVEvents methods as .NET events; the runtime adds and removes handlers through
    /// _DSRVEvents_EventProvider, which advises one sink helper per handler.
    /// </summary>
    [ComEventInterface(typeof(_DSRVEvents), typeof(_DSRVEvents_EventProvider))]
    [ComVisible(false)]
    [TypeLibType(((short)(16)))]
    public interface _DSRVEvents_Event
    {
        /// <summary>
        /// Adding or removing a handler on any of these four events goes through the event provider
        /// named in ComEventInterface instead of a managed field.
        /// </summary>
        event _DSRVEvents_ModifyEventHandler Modify;

        event _DSRVEvents_FileModeEventHandler FileMode;

        event _DSRVEvents_StartFileEventHandler StartFile;

        /// <summary>
        /// The handler receives the float time value exactly as the server passes it to SetTime.
        /// </summary>
        event _DSRVEvents_SetTimeEventHandler SetTime;
    }

    /// <summary>
    /// Each delegate takes the same single argument as the matching _DSRVEvents method, so a
    /// handler sees exactly the value the server sent; ComVisible(false) keeps these delegates out
    /// of what COM sees.
    /// </summary>
    [ComVisible(false)]
    public delegate void _DSRVEvents_ModifyEventHandler(int GlobalPar);

    [ComVisible(false)]
    public delegate void _DSRVEvents_FileModeEventHandler(int Reading);

    [ComVisible(false)]
    public delegate void _DSRVEvents_StartFileEventHandler(int Start);

    [ComVisible(false)]
    public delegate void _DSRVEvents_SetTimeEventHandler(float gltime);
}
