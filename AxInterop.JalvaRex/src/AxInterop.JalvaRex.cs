/*
 * Hosts a COM control in Windows Forms and turns the control's callbacks into .NET events.
 * AxPellabexX passes each method call to the control object held in ocx. On Windows NT-family
 * platforms that object comes from AxHost; on other platforms the class builds a
 * JalvaRex.PellabexXReceiver itself. Callbacks flow the other way: whatever object fires them
 * calls AxPellabexXEventMulticaster, which packs the arguments into one of the event classes and
 * calls an internal Raise method on the parent control, which invokes the matching public event.
 * Every wrapper method throws InvalidActiveXStateException until ocx has been set.
 */
namespace AxJalvaRex {


    /// <summary>
    /// The CLSID here and the string passed to the AxHost constructor name the same COM class, so
    /// they must stay equal. ReceivePoint is the event a Windows Forms designer opens by default.
    /// </summary>
    [System.Windows.Forms.AxHost.ClsidAttribute("{f319a269-da20-4b02-8a31-5c90d6f155d8}")]
    [System.ComponentModel.DefaultEventAttribute("ReceivePoint")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    public class AxPellabexX : System.Windows.Forms.AxHost {
        
        /// <summary>
        /// Null until AttachInterfaces casts the AxHost object or, off Windows NT, CreateHandle
        /// builds a receiver; each wrapper method checks it before forwarding.
        /// </summary>
        private JalvaRex._DPellabexX ocx;
        
        /// <summary>
        /// Turns callbacks into events; created in CreateSink on the COM path or in CreateHandle on
        /// the other path, with this control as its parent.
        /// </summary>
        private AxPellabexXEventMulticaster eventMulticaster;
        
        /// <summary>
        /// Link to the control's _DPellabexXEvents connection point; only CreateSink sets it, and
        /// DetachSink uses it to disconnect.
        /// </summary>
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        /// <summary>
        /// Like the other four events, this fires only when at least one handler is attached,
        /// through its internal Raise method.
        /// </summary>
        public event _DPellabexXEvents_DeviceTimeOutEventHandler DeviceTimeOut;
        
        public event _DPellabexXEvents_EnumDeviceEventHandler EnumDevice;
        
        public event _DPellabexXEvents_DeviceRemoveCompleteEventHandler DeviceRemoveComplete;
        
        public event _DPellabexXEvents_DeviceArrivalEventHandler DeviceArrival;
        
        /// <summary>
        /// Handlers get all nine callback values in one object, with this control as the sender on
        /// both paths.
        /// </summary>
        public event _DPellabexXEvents_ReceivePointEventHandler ReceivePoint;

        /// <summary>
        /// Passing the CLSID lets AxHost create the COM object; registering AboutBox as the
        /// about-box delegate routes AxHost's about-box request to the method below.
        /// </summary>
        public AxPellabexX() : 
                base("f319a269-da20-4b02-8a31-5c90d6f155d8") {
            this.SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(this.AboutBox));
        }
        
        /// <summary>
        /// Throws while ocx is null, that is before the control is attached; otherwise it calls the
        /// control's AboutBox.
        /// </summary>
        public virtual void AboutBox() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
        /// <summary>
        /// Like every wrapper below, this checks that the control is attached, then passes the
        /// arguments unchanged to the method of the same name and returns that method's value as
        /// is; no range check is made here on deviceID or any mode value.
        /// </summary>
        public virtual short GetDeviceMode(int deviceID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDeviceMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetDeviceMode(deviceID);
        }
        
        public virtual void SetDeviceMode(int deviceID, short penMode) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetDeviceMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetDeviceMode(deviceID, penMode);
        }
        
        public virtual void debugSetDSPTestMethod(int deviceID, short testMethod) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("debugSetDSPTestMethod", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.debugSetDSPTestMethod(deviceID, testMethod);
        }
        
        public virtual void StopBaseStationMemory(int deviceID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StopBaseStationMemory", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StopBaseStationMemory(deviceID);
        }
        
        /// <summary>
        /// The flag is a short, not a bool, and is passed through without being checked or
        /// converted.
        /// </summary>
        public virtual void SetBaseStationIndicationLed(int deviceID, short active) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetBaseStationIndicationLed", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetBaseStationIndicationLed(deviceID, active);
        }
        
        public virtual void EraseBaseStationMemory(int deviceID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EraseBaseStationMemory", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EraseBaseStationMemory(deviceID);
        }
        
        public virtual int GetBaseStationMemory(int deviceID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetBaseStationMemory", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetBaseStationMemory(deviceID);
        }
        
        public virtual short GetBaseStationType(int deviceID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetBaseStationType", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetBaseStationType(deviceID);
        }
        
        public virtual void SendMeOnlyMode(short active) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SendMeOnlyMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SendMeOnlyMode(active);
        }
        
        /// <summary>
        /// Returns the control's short result unchanged; this method adds no meaning to it.
        /// </summary>
        public virtual short SetPageSize(short pageWidth, short pageHeight) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetPageSize", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.SetPageSize(pageWidth, pageHeight);
        }
        
        public virtual void PauseConnection(short active) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("PauseConnection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.PauseConnection(active);
        }
        
        public virtual void SetExclusiveMode(short active) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("SetExclusiveMode", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.SetExclusiveMode(active);
        }
        
        /// <summary>
        /// The int comes straight from the control; no decoding is done here.
        /// </summary>
        public virtual int GetVersion() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetVersion", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetVersion();
        }
        
        public virtual int debugGetDSPMethodName(short methodID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("debugGetDSPMethodName", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.debugGetDSPMethodName(methodID);
        }
        
        public virtual void debugSetKey(short nKey) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("debugSetKey", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.debugSetKey(nKey);
        }
        
        public virtual short debugGetDSPMethod(int deviceID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("debugGetDSPMethod", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.debugGetDSPMethod(deviceID);
        }
        
        public virtual void debugSetDSPMethod(int deviceID, short methodID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("debugSetDSPMethod", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.debugSetDSPMethod(deviceID, methodID);
        }
        
        public virtual void debugStartDSP() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("debugStartDSP", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.debugStartDSP();
        }
        
        public virtual void ScanNewDevices() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("ScanNewDevices", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.ScanNewDevices();
        }
        
        public virtual int GetDeviceCount() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("GetDeviceCount", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            return this.ocx.GetDeviceCount();
        }
        
        /// <summary>
        /// baseID and terminalID are short here, while the event classes carry them as int, so a
        /// value taken from an event needs an explicit cast; under default unchecked arithmetic,
        /// 40000 would become -25536.
        /// </summary>
        public virtual void IgnoreSource(short baseID, short terminalID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IgnoreSource", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.IgnoreSource(baseID, terminalID);
        }
        
        /// <summary>
        /// Takes the same short pair as IgnoreSource and DelSource, so the same cast applies to IDs
        /// read from ReceivePoint.
        /// </summary>
        public virtual void CaptureExclusiveSource(short baseID, short terminalID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("CaptureExclusiveSource", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.CaptureExclusiveSource(baseID, terminalID);
        }
        
        public virtual void DelSource(short baseID, short terminalID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("DelSource", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.DelSource(baseID, terminalID);
        }
        
        public virtual void EnumDevices() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("EnumDevices", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.EnumDevices();
        }
        
        public virtual void StopConnection() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StopConnection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StopConnection();
        }
        
        public virtual void StartConnection() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("StartConnection", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.StartConnection();
        }
        
        /// <summary>
        /// On Windows NT-family platforms AxHost creates the window and the COM control as usual.
        /// On other platforms base.CreateHandle is not called; the multicaster and receiver are
        /// built here instead. The null check stops a second call from replacing them, which would
        /// detach the receiver that is already raising events.
        /// </summary>
        protected override void CreateHandle() {
            if ((System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)) {
                base.CreateHandle();
            }
            else if ((this.ocx == null)) {
                // No ActiveX host here: the receiver stand-in raises its events into the multicaster.
                this.eventMulticaster = new AxPellabexXEventMulticaster(this);
                this.ocx = new JalvaRex.PellabexXReceiver(this.eventMulticaster);
            }
        }
        
        /// <summary>
        /// Returning false reports the character as not handled, so it goes on to normal key
        /// processing.
        /// </summary>
        protected override bool ProcessMnemonic(char charCode) {
            if ((System.Environment.OSVersion.Platform == System.PlatformID.Win32NT)) {
                return base.ProcessMnemonic(charCode);
            }
            // the receiver stand-in is no ActiveX control: it has no mnemonics
            return false;
        }
        
        /// <summary>
        /// Builds the multicaster and registers it with the control's _DPellabexXEvents connection
        /// point, so COM callbacks reach the public events. It needs ocx to be set already. Any
        /// exception is caught and dropped, which leaves cookie null and no sink connected.
        /// </summary>
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxPellabexXEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(JalvaRex._DPellabexXEvents));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// If CreateSink failed, cookie is null and the call throws; that exception is caught too,
        /// so detaching never throws out of this method.
        /// </summary>
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Gets the object AxHost created and casts it to _DPellabexX. If this fails, the exception
        /// is caught and ocx stays null, so every wrapper method then throws
        /// InvalidActiveXStateException.
        /// </summary>
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((JalvaRex._DPellabexX)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
        
        /// <summary>
        /// Called by the multicaster. Invoking an event with no handlers would throw, so handlers
        /// run only when at least one is attached.
        /// </summary>
        internal void RaiseOnDeviceTimeOut(object sender, _DPellabexXEvents_DeviceTimeOutEvent e) {
            if ((this.DeviceTimeOut != null)) {
                this.DeviceTimeOut(sender, e);
            }
        }
        
        internal void RaiseOnEnumDevice(object sender, _DPellabexXEvents_EnumDeviceEvent e) {
            if ((this.EnumDevice != null)) {
                this.EnumDevice(sender, e);
            }
        }
        
        internal void RaiseOnDeviceRemoveComplete(object sender, _DPellabexXEvents_DeviceRemoveCompleteEvent e) {
            if ((this.DeviceRemoveComplete != null)) {
                this.DeviceRemoveComplete(sender, e);
            }
        }
        
        internal void RaiseOnDeviceArrival(object sender, _DPellabexXEvents_DeviceArrivalEvent e) {
            if ((this.DeviceArrival != null)) {
                this.DeviceArrival(sender, e);
            }
        }
        
        /// <summary>
        /// Passes the same event object to each handler in turn, so a handler that changes its
        /// public fields changes what later handlers see.
        /// </summary>
        internal void RaiseOnReceivePoint(object sender, _DPellabexXEvents_ReceivePointEvent e) {
            if ((this.ReceivePoint != null)) {
                this.ReceivePoint(sender, e);
            }
        }
    }

    /// <summary>
    /// Holds the single baseID argument of a DeviceTimeOut callback. The four one-value event
    /// classes all have this shape; only their type differs, and the type picks the matching
    /// delegate.
    /// </summary>
    public class _DPellabexXEvents_DeviceTimeOutEvent {
        
        public int baseID;
        
        public _DPellabexXEvents_DeviceTimeOutEvent(int baseID) {
            this.baseID = baseID;
        }
    }

    public class _DPellabexXEvents_EnumDeviceEvent {
        
        public int baseID;
        
        public _DPellabexXEvents_EnumDeviceEvent(int baseID) {
            this.baseID = baseID;
        }
    }

    public class _DPellabexXEvents_DeviceRemoveCompleteEvent {
        
        public int baseID;
        
        public _DPellabexXEvents_DeviceRemoveCompleteEvent(int baseID) {
            this.baseID = baseID;
        }
    }

    public class _DPellabexXEvents_DeviceArrivalEvent {
        
        public int baseID;
        
        public _DPellabexXEvents_DeviceArrivalEvent(int baseID) {
            this.baseID = baseID;
        }
    }

    /// <summary>
    /// Holds the nine arguments of a ReceivePoint callback as public writable fields, in the order
    /// the callback supplies them.
    /// </summary>
    public class _DPellabexXEvents_ReceivePointEvent {
        
        public int baseID;
        
        public int terminalID;
        
        public short x;
        
        public short y;
        
        public short z;
        
        public short p;
        
        public short type;
        
        public short resolution;
        
        public short extended;
        
        /// <summary>
        /// Copies each argument as given, with no checks, scaling or conversion; baseID and
        /// terminalID stay int while the other seven stay short.
        /// </summary>
        public _DPellabexXEvents_ReceivePointEvent(int baseID, int terminalID, short x, short y, short z, short p, short type, short resolution, short extended) {
            this.baseID = baseID;
            this.terminalID = terminalID;
            this.x = x;
            this.y = y;
            this.z = z;
            this.p = p;
            this.type = type;
            this.resolution = resolution;
            this.extended = extended;
        }
    }
    
    /// <summary>
    /// Implements the control's event interface, so it can be registered as the COM sink or handed
    /// to the receiver. Each method wraps its arguments in a new event object and raises the
    /// parent's event with the parent, not the calling object, as the sender.
    /// </summary>
    public class AxPellabexXEventMulticaster : JalvaRex._DPellabexXEvents {
        
        /// <summary>
        /// The control whose events are raised; set once in the constructor and never changed.
        /// </summary>
        private AxPellabexX parent;
        
        public AxPellabexXEventMulticaster(AxPellabexX parent) {
            this.parent = parent;
        }

        /// <summary>
        /// A new event object is built for each callback even when no handler is attached, because
        /// the null check happens later in the parent's Raise method.
        /// </summary>
        public virtual void DeviceTimeOut(int baseID) {
            _DPellabexXEvents_DeviceTimeOutEvent e = new _DPellabexXEvents_DeviceTimeOutEvent(baseID);
            this.parent.RaiseOnDeviceTimeOut(this.parent, e);
        }
        
        public virtual void EnumDevice(int baseID) {
            _DPellabexXEvents_EnumDeviceEvent e = new _DPellabexXEvents_EnumDeviceEvent(baseID);
            this.parent.RaiseOnEnumDevice(this.parent, e);
        }
        
        /// <summary>
        /// baseID goes through unchanged, the same as in the other one-value callbacks.
        /// </summary>
        public virtual void DeviceRemoveComplete(int baseID) {
            _DPellabexXEvents_DeviceRemoveCompleteEvent e = new _DPellabexXEvents_DeviceRemoveCompleteEvent(baseID);
            this.parent.RaiseOnDeviceRemoveComplete(this.parent, e);
        }
        
        public virtual void DeviceArrival(int baseID) {
            _DPellabexXEvents_DeviceArrivalEvent e = new _DPellabexXEvents_DeviceArrivalEvent(baseID);
            this.parent.RaiseOnDeviceArrival(this.parent, e);
        }
        
        /// <summary>
        /// The arguments go to the constructor in the same order. Seven of them are shorts, so
        /// swapping two (x and y, for example) would still compile and would mislabel the data
        /// without any error.
        /// </summary>
        public virtual void ReceivePoint(int baseID, int terminalID, short x, short y, short z, short p, short type, short resolution, short extended) {
            _DPellabexXEvents_ReceivePointEvent e = new _DPellabexXEvents_ReceivePointEvent(baseID, terminalID, x, y, z, p, type, resolution, extended);
            this.parent.RaiseOnReceivePoint(this.parent, e);
        }
    }

    /// <summary>
    /// Each delegate pairs a sender, which the multicaster sets to the AxPellabexX, with the event
    /// object, and backs one of the five public events.
    /// </summary>
    public delegate void _DPellabexXEvents_DeviceArrivalEventHandler(object sender, _DPellabexXEvents_DeviceArrivalEvent e);

    public delegate void _DPellabexXEvents_DeviceRemoveCompleteEventHandler(object sender, _DPellabexXEvents_DeviceRemoveCompleteEvent e);

    public delegate void _DPellabexXEvents_DeviceTimeOutEventHandler(object sender, _DPellabexXEvents_DeviceTimeOutEvent e);

    public delegate void _DPellabexXEvents_EnumDeviceEventHandler(object sender, _DPellabexXEvents_EnumDeviceEvent e);

    /// <summary>
    /// Handlers of this type receive the full nine-value point object.
    /// </summary>
    public delegate void _DPellabexXEvents_ReceivePointEventHandler(object sender, _DPellabexXEvents_ReceivePointEvent e);
}
