/*
 * Declares the dispatch-only event interface through which a COM component reports point data and
 * device status, plus one managed delegate per event with a matching parameter list, so .NET code
 * can attach handlers with the same signatures.
 */
namespace JalvaRex {
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Because the interface is IDispatch-based, the component raises each event through Invoke
    /// using its DispId, not through a vtable slot; the Guid must match the component's event
    /// interface for the sink to connect.
    /// </summary>
    [System.Runtime.InteropServices.TypeLibTypeAttribute(TypeLibTypeFlags.FDispatchable)]
    [ComImport()]
    [Guid("D00380A3-9F36-4D18-83DB-EF7C82777A98")]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _DPellabexXEvents {
        
        /// <summary>
        /// Invoke routes calls by this DispId, so renumbering would send incoming events to the
        /// wrong method.
        /// </summary>
        [DispId(1)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void ReceivePoint(int BaseID, int TerminalID, short X, short Y, 
                       short Z, short P, short Type, short Resolution, short Extended);
        
        [DispId(2)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeviceArrival(int BaseID);

        [DispId(3)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeviceRemoveComplete(int BaseID);
        
        [DispId(4)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void EnumDevice(int BaseID);
        
        [DispId(5)]
        [MethodImplAttribute(MethodImplOptions.PreserveSig | MethodImplOptions.InternalCall)]
        void DeviceTimeOut(int BaseID);
    }

    /// <summary>
    /// ComVisible(false) hides these managed-only delegates from COM.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPellabexXEvents_ReceivePointEventHandler(int BaseID, int TerminalID, short X, short Y, 
        short Z, short P, short Type, short Resolution, short Extended);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPellabexXEvents_DeviceArrivalEventHandler(int BaseID);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPellabexXEvents_DeviceRemoveCompleteEventHandler(int BaseID);

    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPellabexXEvents_EnumDeviceEventHandler(int BaseID);
    
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _DPellabexXEvents_DeviceTimeOutEventHandler(int BaseID);
}
