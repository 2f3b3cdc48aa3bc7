namespace AxJalvaRex {


    [System.Windows.Forms.AxHost.ClsidAttribute("{f319a269-da20-4b02-8a31-5c90d6f155d8}")]
    [System.ComponentModel.DefaultEventAttribute("ReceivePoint")]
    [System.ComponentModel.DesignTimeVisibleAttribute(true)]
    public class AxGaldaLio : System.Windows.Forms.AxHost {
        
        private JalvaRex._DGaldaLio ocx;
        
        private AxGaldaLioEventMulticaster eventMulticaster;
        
        private System.Windows.Forms.AxHost.ConnectionPointCookie cookie;
        
        public event _DGaldaLioEvents_DeviceTimeOutEventHandler DeviceTimeOut;
        
        public event _DGaldaLioEvents_EnumDeviceEventHandler EnumDevice;
        
        public event _DGaldaLioEvents_DeviceRemoveCompleteEventHandler DeviceRemoveComplete;
        
        public event _DGaldaLioEvents_DeviceArrivalEventHandler DeviceArrival;
        
        public event _DGaldaLioEvents_ReceivePointEventHandler ReceivePoint;

        public AxGaldaLio() : 
                base("f319a269-da20-4b02-8a31-5c90d6f155d8") {
            this.SetAboutBoxDelegate(new System.Windows.Forms.AxHost.AboutBoxDelegate(this.AboutBox));
        }
        
        public virtual void AboutBox() {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("AboutBox", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.AboutBox();
        }
        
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
        
        public virtual void IgnoreSource(short baseID, short terminalID) {
            if ((this.ocx == null)) {
                throw new System.Windows.Forms.AxHost.InvalidActiveXStateException("IgnoreSource", System.Windows.Forms.AxHost.ActiveXInvokeKind.MethodInvoke);
            }
            this.ocx.IgnoreSource(baseID, terminalID);
        }
        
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
        
        protected override void CreateSink() {
            try {
                this.eventMulticaster = new AxGaldaLioEventMulticaster(this);
                this.cookie = new System.Windows.Forms.AxHost.ConnectionPointCookie(this.ocx, this.eventMulticaster, typeof(JalvaRex._DGaldaLioEvents));
            }
            catch (System.Exception ) {
            }
        }
        
        protected override void DetachSink() {
            try {
                this.cookie.Disconnect();
            }
            catch (System.Exception ) {
            }
        }
        
        protected override void AttachInterfaces() {
            try {
                this.ocx = ((JalvaRex._DGaldaLio)(this.GetOcx()));
            }
            catch (System.Exception ) {
            }
        }
        
        internal void RaiseOnDeviceTimeOut(object sender, _DGaldaLioEvents_DeviceTimeOutEvent e) {
            if ((this.DeviceTimeOut != null)) {
                this.DeviceTimeOut(sender, e);
            }
        }
        
        internal void RaiseOnEnumDevice(object sender, _DGaldaLioEvents_EnumDeviceEvent e) {
            if ((this.EnumDevice != null)) {
                this.EnumDevice(sender, e);
            }
        }
        
        internal void RaiseOnDeviceRemoveComplete(object sender, _DGaldaLioEvents_DeviceRemoveCompleteEvent e) {
            if ((this.DeviceRemoveComplete != null)) {
                this.DeviceRemoveComplete(sender, e);
            }
        }
        
        internal void RaiseOnDeviceArrival(object sender, _DGaldaLioEvents_DeviceArrivalEvent e) {
            if ((this.DeviceArrival != null)) {
                this.DeviceArrival(sender, e);
            }
        }
        
        internal void RaiseOnReceivePoint(object sender, _DGaldaLioEvents_ReceivePointEvent e) {
            if ((this.ReceivePoint != null)) {
                this.ReceivePoint(sender, e);
            }
        }
    }

    public class _DGaldaLioEvents_DeviceTimeOutEvent {
        
        public int baseID;
        
        public _DGaldaLioEvents_DeviceTimeOutEvent(int baseID) {
            this.baseID = baseID;
        }
    }

    public class _DGaldaLioEvents_EnumDeviceEvent {
        
        public int baseID;
        
        public _DGaldaLioEvents_EnumDeviceEvent(int baseID) {
            this.baseID = baseID;
        }
    }

    public class _DGaldaLioEvents_DeviceRemoveCompleteEvent {
        
        public int baseID;
        
        public _DGaldaLioEvents_DeviceRemoveCompleteEvent(int baseID) {
            this.baseID = baseID;
        }
    }

    public class _DGaldaLioEvents_DeviceArrivalEvent {
        
        public int baseID;
        
        public _DGaldaLioEvents_DeviceArrivalEvent(int baseID) {
            this.baseID = baseID;
        }
    }

    public class _DGaldaLioEvents_ReceivePointEvent {
        
        public int baseID;
        
        public int terminalID;
        
        public short x;
        
        public short y;
        
        public short z;
        
        public short p;
        
        public short type;
        
        public short resolution;
        
        public short extended;
        
        public _DGaldaLioEvents_ReceivePointEvent(int baseID, int terminalID, short x, short y, short z, short p, short type, short resolution, short extended) {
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
    
    public class AxGaldaLioEventMulticaster : JalvaRex._DGaldaLioEvents {
        
        private AxGaldaLio parent;
        
        public AxGaldaLioEventMulticaster(AxGaldaLio parent) {
            this.parent = parent;
        }

        public virtual void DeviceTimeOut(int baseID) {
            _DGaldaLioEvents_DeviceTimeOutEvent e = new _DGaldaLioEvents_DeviceTimeOutEvent(baseID);
            this.parent.RaiseOnDeviceTimeOut(this.parent, e);
        }
        
        public virtual void EnumDevice(int baseID) {
            _DGaldaLioEvents_EnumDeviceEvent e = new _DGaldaLioEvents_EnumDeviceEvent(baseID);
            this.parent.RaiseOnEnumDevice(this.parent, e);
        }
        
        public virtual void DeviceRemoveComplete(int baseID) {
            _DGaldaLioEvents_DeviceRemoveCompleteEvent e = new _DGaldaLioEvents_DeviceRemoveCompleteEvent(baseID);
            this.parent.RaiseOnDeviceRemoveComplete(this.parent, e);
        }
        
        public virtual void DeviceArrival(int baseID) {
            _DGaldaLioEvents_DeviceArrivalEvent e = new _DGaldaLioEvents_DeviceArrivalEvent(baseID);
            this.parent.RaiseOnDeviceArrival(this.parent, e);
        }
        
        public virtual void ReceivePoint(int baseID, int terminalID, short x, short y, short z, short p, short type, short resolution, short extended) {
            _DGaldaLioEvents_ReceivePointEvent e = new _DGaldaLioEvents_ReceivePointEvent(baseID, terminalID, x, y, z, p, type, resolution, extended);
            this.parent.RaiseOnReceivePoint(this.parent, e);
        }
    }

    public delegate void _DGaldaLioEvents_DeviceArrivalEventHandler(object sender, _DGaldaLioEvents_DeviceArrivalEvent e);

    public delegate void _DGaldaLioEvents_DeviceRemoveCompleteEventHandler(object sender, _DGaldaLioEvents_DeviceRemoveCompleteEvent e);

    public delegate void _DGaldaLioEvents_DeviceTimeOutEventHandler(object sender, _DGaldaLioEvents_DeviceTimeOutEvent e);

    public delegate void _DGaldaLioEvents_EnumDeviceEventHandler(object sender, _DGaldaLioEvents_EnumDeviceEvent e);

    public delegate void _DGaldaLioEvents_ReceivePointEventHandler(object sender, _DGaldaLioEvents_ReceivePointEvent e);
}
