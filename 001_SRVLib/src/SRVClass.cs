/*
 * Declares a managed wrapper class for a licensed, creatable ActiveX control, identified by the
 * class GUID on SRVClass. Each method is an extern stub that the runtime implements. A call is
 * forwarded to the wrapped COM object through the _DSRV and SRV interfaces the class implements,
 * and the component's int, float, double or string result comes back unchanged. Each member
 * carries the dispatch id it is known by on the COM side. Events take a separate path: subscribing
 * to one of the four events is routed to _DSRVEvents_EventProvider, which attaches delegates to
 * the control's _DSRVEvents connection point.
 */
namespace SRVLib
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    /// <summary>
    /// ComImport with the Guid makes new SRVClass() create the COM object registered under that
    /// class id, not allocate a plain managed object. ComSourceInterfaces names _DSRVEvents as the
    /// outgoing interface, as a null-terminated list. FLicensed in TypeLibType marks the class as
    /// needing a license, so creation can fail where the control's license is not available.
    /// </summary>
    [ComImport]
    [ClassInterface(ClassInterfaceType.None)]
    [Guid("F563E0CD-C570-411B-BE7E-8C45A1702895")]
    [ComSourceInterfaces("SRVLib._DSRVEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate | TypeLibTypeFlags.FLicensed | TypeLibTypeFlags.FControl)]
    public class SRVClass : _DSRV, SRV, _DSRVEvents_Event
    {
        /// <summary>
        /// Dispatch id -552 is the standard automation id for a control's About box.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(-552)]
        public virtual extern void AboutBox();

        /// <summary>
        /// The argument travels by reference as an IDispatch pointer, so a managed object passed in
        /// is exposed to the component as an automation object, and the component may store a
        /// different object back into point.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern int PointAllInfo([MarshalAs(UnmanagedType.IDispatch)] ref System.Object point);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern int Connect();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern int Disconnect();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern float Frequency(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(5)]
        public virtual extern int BufferSize();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(6)]
        public virtual extern int NullPointer(int channel, int decade);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(7)]
        public virtual extern int QuanChan();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(8)]
        public virtual extern int Pointer(int channel, int decade);

        /// <summary>
        /// The BStr return is converted to a managed string and the COM string is freed by the
        /// marshaller, so callers receive an ordinary string and release nothing themselves.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(9)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Commentary(int channel);

        /// <summary>
        /// Marshalled the same way as Commentary: the BStr result arrives as a managed string.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(10)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string Conversion(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(11)]
        public virtual extern float MaxLevel(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(12)]
        public virtual extern float MinLevel(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(13)]
        public virtual extern float Reference(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(14)]
        public virtual extern float CurLevel(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(23)]
        public virtual extern int PrusEna(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(24)]
        public virtual extern int TypeAdc(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(25)]
        public virtual extern int NumDSP(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(26)]
        public virtual extern int NumPhChan(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(27)]
        public virtual extern int NumFileUsed(int NumFile);

        /// <summary>
        /// Whatever object is passed is handed to the component as an IUnknown interface pointer,
        /// not as a numeric handle value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(28)]
        public virtual extern int SetSrvWin([MarshalAs(UnmanagedType.IUnknown)] object Hwnd);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(29)]
        public virtual extern int ConnectDac(int NumberDac);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(30)]
        public virtual extern int DisconnectDac(int NumberDac);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(31)]
        public virtual extern int TalkAbout(int Param, int Value);

        /// <summary>
        /// Returns double, while the per-channel level and frequency readings return float. The
        /// GetData and PutData families also take their time argument as double.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(32)]
        public virtual extern double CurrentTime(int channel);

        /// <summary>
        /// data is passed as a reference to a single float. The declaration carries no array
        /// length, so size is the only count the component receives alongside that reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(33)]
        public virtual extern int GetData(int channel, int decade, double time, int size, ref float data);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(34)]
        public virtual extern int QuanDSP();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(35)]
        public virtual extern int QuanPhChan(int NumDSP);

        /// <summary>
        /// Same shape as GetData without the decade argument: a double time, a count in size, and
        /// one float passed by reference.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(36)]
        public virtual extern int PutData(int channel, double time, int size, ref float data);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(37)]
        public virtual extern int DisconnectVrtCh();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(39)]
        public virtual extern int ConnectVrtCh(int NumChan);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(40)]
        public virtual extern float ShifLevel(int channel);

        /// <summary>
        /// Returns a BStr-marshalled string, like Commentary and Conversion.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(41)]
        [return: MarshalAs(UnmanagedType.BStr)]
        public virtual extern string AFCH(int channel);

        /// <summary>
        /// comment and Conversion are BStr references, so the component can replace either string
        /// and the caller sees the new value after the call. The four float arguments are passed by
        /// value only.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(42)]
        public virtual extern int VrtChnInfo(int virtchannel, [MarshalAs(UnmanagedType.BStr)] ref string comment, [MarshalAs(UnmanagedType.BStr)] ref string Conversion, float freq, float MaxLevel, float MinLevel, float refer);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(43)]
        public virtual extern int NumModule(int channel);

        /// <summary>
        /// The digital-output getters and setters below all take the same Zmodule argument, and
        /// each setter adds a single int value.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(44)]
        public virtual extern int SetDigOutEnable(int Zmodule, int OutMask);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(45)]
        public virtual extern int GetDigOutEnable(int Zmodule);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(46)]
        public virtual extern int GetDigInput(int Zmodule);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(47)]
        public virtual extern int GetDigOutput(int Zmodule);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(48)]
        public virtual extern int SetDigOutput(int Zmodule, int DigOut);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(49)]
        public virtual extern float GetAttenuation(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(50)]
        public virtual extern int SetAttenuation(int channel, float attenuator);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(51)]
        public virtual extern int MaxQuanChanDac();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(52)]
        public virtual extern int IsFreeChanDac(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(53)]
        public virtual extern int SetChanDac(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(54)]
        public virtual extern int RemChanDac(int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(55)]
        public virtual extern int OrderConnected();

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(56)]
        public virtual extern int GetPWMEnable(int Zmodule);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(57)]
        public virtual extern int SetFreqPWM(int Zmodule, int Rate, int Period);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(58)]
        public virtual extern int SetOnDutyPWM(int Zmodule, int channel, int OnDutyPWM, int ShiftPWM);

        /// <summary>
        /// The argument order here is data then size, the reverse of GetData and PutData, where
        /// size comes before data.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(59)]
        public virtual extern int RegulatorPWM(int Zmodule, ref float data, int size);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(60)]
        public virtual extern int StartPWM(int Zmodule, int channel);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(61)]
        public virtual extern int StopPWM(int Zmodule, int channel);

        /// <summary>
        /// Id is passed by reference, so the value the component writes is visible to the caller
        /// after the call, separately from the int return. IdChan and IdChanVirt below use the same
        /// pattern.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(62)]
        public virtual extern int IdChanDac(int channel, ref int Id);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(63)]
        public virtual extern int IdChan(int channel, ref int Id);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(64)]
        public virtual extern int IdChanVirt(int channel, ref int Id);

        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(65)]
        public virtual extern float FrequencyDac(int channelDac);

        /// <summary>
        /// UnmanagedType.Struct on an object parameter marshals it as a VARIANT by reference, so
        /// datvar can come back holding a different value or type than it went in with.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(66)]
        public virtual extern int GetDataVar(int channel, int decade, double time, int size, [MarshalAs(UnmanagedType.Struct)] ref System.Object datvar);

        /// <summary>
        /// Unlike GetData, the buffer argument is a plain int passed by value, so the marshaller
        /// copies no array and pins nothing. Only the number itself reaches the component.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(67)]
        public virtual extern int GetDataNet(int channel, int decade, double time, int size, int pData);

        /// <summary>
        /// Takes the same by-value int buffer argument as GetDataNet, with no decade argument.
        /// </summary>
        [MethodImpl(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        [DispId(68)]
        public virtual extern int PutDataNet(int channel, double time, int size, int pData);

        /// <summary>
        /// The _DSRVEvents_Event events; the runtime hands each add and remove to
        /// _DSRVEvents_EventProvider.
        /// </summary>
        public virtual extern event _DSRVEvents_ModifyEventHandler Modify;

        public virtual extern event _DSRVEvents_FileModeEventHandler FileMode;

        public virtual extern event _DSRVEvents_StartFileEventHandler StartFile;

        /// <summary>
        /// SetTime is the only event whose handler receives a float; the Modify, FileMode and
        /// StartFile handlers receive an int, matching the _DSRVEvents_SinkHelper methods.
        /// </summary>
        public virtual extern event _DSRVEvents_SetTimeEventHandler SetTime;
    }
}
