/*
 * Wraps an ActiveX control in a Windows Forms AxHost so that .NET code can call the methods of its
 * _DSRV interface and subscribe to the four callbacks of its _DSRVEvents interface. AxHost creates
 * the COM object and then calls the AttachInterfaces override, which stores the interface in ocx,
 * and the CreateSink override, which registers an AxSRVEventMulticaster with the object's
 * connection point. Each call-through method of AxSRV first checks ocx and throws
 * InvalidActiveXStateException while it is null; otherwise it forwards its arguments unchanged and
 * returns the server's result. Server events travel the other way: the multicaster wraps each
 * argument in a small event class and calls the matching internal Raise method, which invokes the
 * handlers stored in that event's delegate field with the AxSRV control as sender.
 */
#pragma warning disable 1591

namespace AxSRVLib {
    
    
    /// <summary>
    /// DefaultEvent makes the Windows Forms designer create a Modify handler when a developer
    /// double-clicks the control.
    /// </summary>
    [System.ComponentModel.DefaultEvent("Modify")]
    [System.ComponentModel.DesignTimeVisible(true)]
    [System.Windows.Forms.AxHost.ClsidAttribute("{f563e0cd-c570-411b-be7e-8c45a1702895}")]
    public class AxSRV : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Holds the server interface and stays null until AttachInterfaces succeeds. Every wrapper
        /// method tests it before calling, and CreateSink passes it to the connection point.
        /// </summary>
        private SRVLib._DSRV ocx;
        
        /// <summary>
        /// Created in CreateSink and kept here so that the sink object handed to the server stays
        /// referenced by this control while the connection lasts.
        /// </summary>
        private AxSRVEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Handle for the event connection, released by DetachSink. It stays null if CreateSink
        /// fails before assigning it, and DetachSink's catch then absorbs the resulting
        /// NullReferenceException.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// The constructor only hands the class identifier to AxHost and does not create the COM
        /// object itself, so ocx is still null when it returns.
        /// </summary>
        public AxSRV() : 
                base("f563e0cd-c570-411b-be7e-8c45a1702895") {
            // Registers AboutBox with AxHost so the host can show the control's About box. That
            // call goes through the same null check as the other wrappers.
            this.SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(this.AboutBox));
        }
        
        /// <summary>
        /// Backing delegate for Modify. It is null while no handler is subscribed, and
        /// RaiseOnModify tests for that before invoking it.
        /// </summary>
        private _DSRVEvents_ModifyEventHandler ModifyEvent;
        
        public event _DSRVEvents_ModifyEventHandler Modify {
            // Synchronized accessors lock this instance, so concurrent add and remove calls cannot
            // lose a handler between reading the field and writing back the combined delegate.
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                // Combine with a null field returns value itself. Subscribing the same handler
                // twice stores it twice, so it then runs twice per event.
                ModifyEvent = ((_DSRVEvents_ModifyEventHandler)(System.Delegate.Combine(ModifyEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                // Remove drops the last matching occurrence. Removing a handler that was never
                // added leaves the list as it was, and removing the only handler sets the field
                // back to null.
                ModifyEvent = ((_DSRVEvents_ModifyEventHandler)(System.Delegate.Remove(ModifyEvent, value)));
            }
        }
        
        /// <summary>
        /// Backing delegate for FileMode. It follows the same add and remove pattern as ModifyEvent
        /// and is read only by RaiseOnFileMode.
        /// </summary>
        private _DSRVEvents_FileModeEventHandler FileModeEvent;
        
        public event _DSRVEvents_FileModeEventHandler FileMode {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                FileModeEvent = ((_DSRVEvents_FileModeEventHandler)(System.Delegate.Combine(FileModeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                FileModeEvent = ((_DSRVEvents_FileModeEventHandler)(System.Delegate.Remove(FileModeEvent, value)));
            }
        }
        
        /// <summary>
        /// Backing delegate for StartFile, read only by RaiseOnStartFile. The same duplicate and
        /// removal rules as ModifyEvent apply.
        /// </summary>
        private _DSRVEvents_StartFileEventHandler StartFileEvent;
        
        public event _DSRVEvents_StartFileEventHandler StartFile {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                StartFileEvent = ((_DSRVEvents_StartFileEventHandler)(System.Delegate.Combine(StartFileEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                StartFileEvent = ((_DSRVEvents_StartFileEventHandler)(System.Delegate.Remove(StartFileEvent, value)));
            }
        }
        
        /// <summary>
        /// Backing delegate for SetTime, read only by RaiseOnSetTime. The same duplicate and
        /// removal rules as ModifyEvent apply.
        /// </summary>
        private _DSRVEvents_SetTimeEventHandler SetTimeEvent;
        
        public event _DSRVEvents_SetTimeEventHandler SetTime {
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add {
                SetTimeEvent = ((_DSRVEvents_SetTimeEventHandler)(System.Delegate.Combine(SetTimeEvent, value)));
            }
            [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove {
                SetTimeEvent = ((_DSRVEvents_SetTimeEventHandler)(System.Delegate.Remove(SetTimeEvent, value)));
            }
        }
        
        /// <summary>
        /// Reached through the delegate registered in the constructor as well as by direct calls.
        /// It throws if the COM object is not yet created or if AttachInterfaces failed to obtain
        /// the interface.
        /// </summary>
        public virtual void AboutBox() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// point travels by reference as an object, so the server may replace it, and the caller
        /// sees the new value after the call returns.
        /// </summary>
        public virtual int PointAllInfo(ref object point) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PointAllInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.PointAllInfo(ref point);
            return retVal;
        }
        
        /// <summary>
        /// The returned int is passed back as the server gave it; this wrapper gives no value a
        /// meaning.
        /// </summary>
        public virtual int Connect() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Connect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.Connect();
            return retVal;
        }
        
        /// <summary>
        /// Nothing in this wrapper changes on disconnect. ocx stays set and the event sink stays
        /// attached, so later calls still reach the server.
        /// </summary>
        public virtual int Disconnect() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Disconnect", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.Disconnect();
            return retVal;
        }
        
        /// <summary>
        /// channel is not range-checked here, so any int reaches the server.
        /// </summary>
        public virtual float Frequency(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Frequency", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            float retVal = ((float)(this.ocx.Frequency(channel)));
            return retVal;
        }
        
        public virtual int BufferSize() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("BufferSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.BufferSize();
            return retVal;
        }
        
        /// <summary>
        /// Both ints are forwarded in the order given. Because they have the same type, swapping
        /// channel and decade still compiles without warning.
        /// </summary>
        public virtual int NullPointer(int channel, int decade) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NullPointer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.NullPointer(channel, decade);
            return retVal;
        }
        
        public virtual int QuanChan() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("QuanChan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.QuanChan();
            return retVal;
        }
        
        /// <summary>
        /// Takes the same argument pair as NullPointer and forwards it in the same order.
        /// </summary>
        public virtual int Pointer(int channel, int decade) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Pointer", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.Pointer(channel, decade);
            return retVal;
        }
        
        /// <summary>
        /// The string comes back exactly as marshalled from the server. A null string from the
        /// server reaches the caller as null.
        /// </summary>
        public virtual string Commentary(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Commentary", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.Commentary(channel);
            return retVal;
        }
        
        public virtual string Conversion(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Conversion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.Conversion(channel);
            return retVal;
        }
        
        /// <summary>
        /// MaxLevel, MinLevel, Reference and CurLevel share one shape: one channel in, one float
        /// out, with no checks in between.
        /// </summary>
        public virtual float MaxLevel(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MaxLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            float retVal = ((float)(this.ocx.MaxLevel(channel)));
            return retVal;
        }
        
        public virtual float MinLevel(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MinLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            float retVal = ((float)(this.ocx.MinLevel(channel)));
            return retVal;
        }
        
        public virtual float Reference(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("Reference", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            float retVal = ((float)(this.ocx.Reference(channel)));
            return retVal;
        }
        
        public virtual float CurLevel(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            float retVal = ((float)(this.ocx.CurLevel(channel)));
            return retVal;
        }
        
        /// <summary>
        /// The int result is returned unchanged; the wrapper does not treat any value as an error.
        /// </summary>
        public virtual int PrusEna(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PrusEna", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.PrusEna(channel);
            return retVal;
        }
        
        public virtual int TypeAdc(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TypeAdc", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.TypeAdc(channel);
            return retVal;
        }
        
        public virtual int NumDSP(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NumDSP", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.NumDSP(channel);
            return retVal;
        }
        
        public virtual int NumPhChan(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NumPhChan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.NumPhChan(channel);
            return retVal;
        }
        
        /// <summary>
        /// Unlike its neighbours, this method takes a file number rather than a channel, and it
        /// also forwards that value unchecked.
        /// </summary>
        public virtual int NumFileUsed(int numFile) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NumFileUsed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.NumFileUsed(numFile);
            return retVal;
        }
        
        /// <summary>
        /// hwnd goes to the server as an object, which _DSRV marshals as IUnknown. Its content is not
        /// checked here.
        /// </summary>
        public virtual int SetSrvWin(object hwnd) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetSrvWin", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetSrvWin(hwnd);
            return retVal;
        }
        
        /// <summary>
        /// ConnectDac and DisconnectDac forward the same numberDac argument. The wrapper keeps no
        /// record of which DACs are connected.
        /// </summary>
        public virtual int ConnectDac(int numberDac) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ConnectDac", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.ConnectDac(numberDac);
            return retVal;
        }
        
        public virtual int DisconnectDac(int numberDac) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisconnectDac", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DisconnectDac(numberDac);
            return retVal;
        }
        
        /// <summary>
        /// Both ints go to the server unchanged; which param values are accepted is decided there.
        /// </summary>
        public virtual int TalkAbout(int param, int value) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("TalkAbout", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.TalkAbout(param, value);
            return retVal;
        }
        
        /// <summary>
        /// This is the only per-channel query in the class that returns a double rather than a
        /// float.
        /// </summary>
        public virtual double CurrentTime(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CurrentTime", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            double retVal = ((double)(this.ocx.CurrentTime(channel)));
            return retVal;
        }
        
        /// <summary>
        /// Only a reference to a single float crosses this wrapper. It checks neither size nor how
        /// many floats lie behind data; both go to the server as given.
        /// </summary>
        public virtual int GetData(int channel, int decade, double time, int size, ref float data) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetData(channel, decade, time, size, ref data);
            return retVal;
        }
        
        public virtual int QuanDSP() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("QuanDSP", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.QuanDSP();
            return retVal;
        }
        
        public virtual int QuanPhChan(int numDSP) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("QuanPhChan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.QuanPhChan(numDSP);
            return retVal;
        }
        
        /// <summary>
        /// Mirrors GetData without the decade argument. size and data are forwarded unchecked, in
        /// the same order.
        /// </summary>
        public virtual int PutData(int channel, double time, int size, ref float data) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutData", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.PutData(channel, time, size, ref data);
            return retVal;
        }
        
        /// <summary>
        /// Takes no channel argument, unlike ConnectVrtCh below, which takes one.
        /// </summary>
        public virtual int DisconnectVrtCh() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DisconnectVrtCh", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.DisconnectVrtCh();
            return retVal;
        }
        
        public virtual int ConnectVrtCh(int numChan) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ConnectVrtCh", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.ConnectVrtCh(numChan);
            return retVal;
        }
        
        public virtual float ShifLevel(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ShifLevel", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            float retVal = ((float)(this.ocx.ShifLevel(channel)));
            return retVal;
        }
        
        /// <summary>
        /// Like Commentary, this returns the server's string unchanged.
        /// </summary>
        public virtual string AFCH(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AFCH", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            string retVal = this.ocx.AFCH(channel);
            return retVal;
        }
        
        /// <summary>
        /// comment and conversion are passed by reference, so the server may overwrite them. The
        /// four floats are passed by value, so changes the server makes to them never reach the
        /// caller.
        /// </summary>
        public virtual int VrtChnInfo(int virtchannel, ref string comment, ref string conversion, float freq, float maxLevel, float minLevel, float refer) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("VrtChnInfo", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.VrtChnInfo(virtchannel, ref comment, ref conversion, freq, maxLevel, minLevel, refer);
            return retVal;
        }
        
        public virtual int NumModule(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("NumModule", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.NumModule(channel);
            return retVal;
        }
        
        /// <summary>
        /// outMask is forwarded as one int; this wrapper does not interpret its bits.
        /// </summary>
        public virtual int SetDigOutEnable(int zmodule, int outMask) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDigOutEnable", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetDigOutEnable(zmodule, outMask);
            return retVal;
        }
        
        public virtual int GetDigOutEnable(int zmodule) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDigOutEnable", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetDigOutEnable(zmodule);
            return retVal;
        }
        
        public virtual int GetDigInput(int zmodule) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDigInput", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetDigInput(zmodule);
            return retVal;
        }
        
        public virtual int GetDigOutput(int zmodule) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDigOutput", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetDigOutput(zmodule);
            return retVal;
        }
        
        /// <summary>
        /// SetDigOutput is the write counterpart of GetDigOutput and takes the same zmodule
        /// argument. The wrapper keeps no copy of the value it writes.
        /// </summary>
        public virtual int SetDigOutput(int zmodule, int digOut) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDigOutput", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetDigOutput(zmodule, digOut);
            return retVal;
        }
        
        public virtual float GetAttenuation(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetAttenuation", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            float retVal = ((float)(this.ocx.GetAttenuation(channel)));
            return retVal;
        }
        
        /// <summary>
        /// attenuator is a float, while GetAttenuation returns the current value as a float.
        /// </summary>
        public virtual int SetAttenuation(int channel, float attenuator) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetAttenuation", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetAttenuation(channel, attenuator);
            return retVal;
        }
        
        public virtual int MaxQuanChanDac() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("MaxQuanChanDac", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.MaxQuanChanDac();
            return retVal;
        }
        
        /// <summary>
        /// The answer comes back as an int, not a bool, so callers must compare it themselves.
        /// </summary>
        public virtual int IsFreeChanDac(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IsFreeChanDac", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.IsFreeChanDac(channel);
            return retVal;
        }
        
        /// <summary>
        /// SetChanDac and RemChanDac each forward one channel number, and the wrapper does not
        /// track which channels are set.
        /// </summary>
        public virtual int SetChanDac(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetChanDac", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetChanDac(channel);
            return retVal;
        }
        
        public virtual int RemChanDac(int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RemChanDac", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.RemChanDac(channel);
            return retVal;
        }
        
        /// <summary>
        /// The int result is passed through without interpretation.
        /// </summary>
        public virtual int OrderConnected() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("OrderConnected", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.OrderConnected();
            return retVal;
        }
        
        public virtual int GetPWMEnable(int zmodule) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetPWMEnable", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetPWMEnable(zmodule);
            return retVal;
        }
        
        /// <summary>
        /// rate and period are forwarded as separate ints in that order.
        /// </summary>
        public virtual int SetFreqPWM(int zmodule, int rate, int period) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetFreqPWM", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetFreqPWM(zmodule, rate, period);
            return retVal;
        }
        
        public virtual int SetOnDutyPWM(int zmodule, int channel, int onDutyPWM, int shiftPWM) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetOnDutyPWM", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.SetOnDutyPWM(zmodule, channel, onDutyPWM, shiftPWM);
            return retVal;
        }
        
        /// <summary>
        /// Unlike GetData and PutData, this method takes data before size. A caller that copies the
        /// argument order from those methods will still compile.
        /// </summary>
        public virtual int RegulatorPWM(int zmodule, ref float data, int size) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("RegulatorPWM", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.RegulatorPWM(zmodule, ref data, size);
            return retVal;
        }
        
        public virtual int StartPWM(int zmodule, int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StartPWM", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.StartPWM(zmodule, channel);
            return retVal;
        }
        
        public virtual int StopPWM(int zmodule, int channel) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StopPWM", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.StopPWM(zmodule, channel);
            return retVal;
        }
        
        /// <summary>
        /// id is passed by reference, so its value goes in and the server's value comes back. The
        /// same applies to IdChan and IdChanVirt below.
        /// </summary>
        public virtual int IdChanDac(int channel, ref int id) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IdChanDac", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.IdChanDac(channel, ref id);
            return retVal;
        }
        
        public virtual int IdChan(int channel, ref int id) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IdChan", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.IdChan(channel, ref id);
            return retVal;
        }
        
        public virtual int IdChanVirt(int channel, ref int id) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IdChanVirt", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.IdChanVirt(channel, ref id);
            return retVal;
        }
        
        public virtual float FrequencyDac(int channelDac) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("FrequencyDac", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            float retVal = ((float)(this.ocx.FrequencyDac(channelDac)));
            return retVal;
        }
        
        /// <summary>
        /// The object variant of GetData: datvar is passed by reference, so the server may replace
        /// it with whatever it returns.
        /// </summary>
        public virtual int GetDataVar(int channel, int decade, double time, int size, ref object datvar) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDataVar", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetDataVar(channel, decade, time, size, ref datvar);
            return retVal;
        }
        
        /// <summary>
        /// pData is a plain int forwarded as is. It is not checked or converted here, and
        /// PutDataNet below treats it the same way.
        /// </summary>
        public virtual int GetDataNet(int channel, int decade, double time, int size, int pData) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDataNet", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.GetDataNet(channel, decade, time, size, pData);
            return retVal;
        }
        
        public virtual int PutDataNet(int channel, double time, int size, int pData) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PutDataNet", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            int retVal = this.ocx.PutDataNet(channel, time, size, pData);
            return retVal;
        }
        
        /// <summary>
        /// This needs ocx from AttachInterfaces. If ocx is null, or the object has no connection
        /// point for _DSRVEvents, the cookie constructor throws, the catch absorbs it, and no
        /// events are raised afterwards.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxSRVEventMulticaster(this);
                // The cookie advises the multicaster on the object's connection point for
                // _DSRVEvents. From then on, server callbacks enter the multicaster's methods.
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(SRVLib._DSRVEvents));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Any failure here is swallowed, including the null cookie left behind when CreateSink
        /// failed.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// GetOcx returns the COM object, and the cast to _DSRV throws if the object lacks that
        /// interface. The catch then leaves ocx null, so every wrapper method throws
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((SRVLib._DSRV)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Handlers run synchronously on the thread the server calls back on. Nothing catches an
        /// exception from a handler, so it propagates back into the multicaster.
        /// </summary>
        internal void RaiseOnModify(object sender, _DSRVEvents_ModifyEvent e) {
            if ((this.ModifyEvent != null)) {
                this.ModifyEvent(sender, e);
            }
        }
        
        internal void RaiseOnFileMode(object sender, _DSRVEvents_FileModeEvent e) {
            if ((this.FileModeEvent != null)) {
                this.FileModeEvent(sender, e);
            }
        }
        
        internal void RaiseOnStartFile(object sender, _DSRVEvents_StartFileEvent e) {
            if ((this.StartFileEvent != null)) {
                this.StartFileEvent(sender, e);
            }
        }
        
        internal void RaiseOnSetTime(object sender, _DSRVEvents_SetTimeEvent e) {
            if ((this.SetTimeEvent != null)) {
                this.SetTimeEvent(sender, e);
            }
        }
    }
    
    /// <summary>
    /// Carries the single int that the server passes to Modify, in a public mutable field with no
    /// validation.
    /// </summary>
    public class _DSRVEvents_ModifyEvent {
        
        public int globalPar;
        
        public _DSRVEvents_ModifyEvent(int globalPar) {
            this.globalPar = globalPar;
        }
    }
    
    /// <summary>
    /// Carries the int argument of the FileMode callback unchanged.
    /// </summary>
    public class _DSRVEvents_FileModeEvent {
        
        public int reading;
        
        public _DSRVEvents_FileModeEvent(int reading) {
            this.reading = reading;
        }
    }
    
    /// <summary>
    /// Carries the int argument of the StartFile callback unchanged.
    /// </summary>
    public class _DSRVEvents_StartFileEvent {
        
        public int start;
        
        public _DSRVEvents_StartFileEvent(int start) {
            this.start = start;
        }
    }
    
    /// <summary>
    /// Carries the float argument of the SetTime callback unchanged.
    /// </summary>
    public class _DSRVEvents_SetTimeEvent {
        
        public float gltime;
        
        public _DSRVEvents_SetTimeEvent(float gltime) {
            this.gltime = gltime;
        }
    }
    
    /// <summary>
    /// Обработчик событий _DSRVEvents
    /// </summary>
    [System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
    public class AxSRVEventMulticaster : SRVLib._DSRVEvents {
        
        /// <summary>
        /// Set once by the constructor. CreateSink passes the owning AxSRV, and every callback
        /// forwards through it.
        /// </summary>
        private AxSRV parent;
        
        public AxSRVEventMulticaster(AxSRV parent) {
            this.parent = parent;
        }
        
        /// <summary>
        /// Each callback builds a new event object for every call and passes the parent, not the
        /// multicaster, as sender, so handlers always see the AxSRV control.
        /// </summary>
        public virtual void Modify(int globalPar) {
            _DSRVEvents_ModifyEvent e = new _DSRVEvents_ModifyEvent(globalPar);
            this.parent.RaiseOnModify(this.parent, e);
        }
        
        public virtual void FileMode(int reading) {
            _DSRVEvents_FileModeEvent e = new _DSRVEvents_FileModeEvent(reading);
            this.parent.RaiseOnFileMode(this.parent, e);
        }
        
        public virtual void StartFile(int start) {
            _DSRVEvents_StartFileEvent e = new _DSRVEvents_StartFileEvent(start);
            this.parent.RaiseOnStartFile(this.parent, e);
        }
        
        /// <summary>
        /// The float gltime is wrapped as received; no conversion happens between the server and
        /// the handlers.
        /// </summary>
        public virtual void SetTime(float gltime) {
            _DSRVEvents_SetTimeEvent e = new _DSRVEvents_SetTimeEvent(gltime);
            this.parent.RaiseOnSetTime(this.parent, e);
        }
    }
}

#pragma warning restore 1591
