/*
 * Dispatch interface for reading per-device strings from the component's device list by a 16-bit
 * index. Each accessor is called through IDispatch with its DispId. Because PreserveSig is absent,
 * a failure reported by the component surfaces as an exception rather than a return value.
 */
namespace GxPictureLib {
    using System;
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// IDispatch-only, so members are bound by DispId and not by declaration order.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("69D0AD2C-4BEC-4109-A6DE-CA69D66C36C4")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IGxDeviceList {
        
        /// <summary>
        /// SpecialName marks these get_ methods as property getters. All three take the same short
        /// Index, so the same index value can be passed to each of them.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        string get_DeviceName([System.Runtime.InteropServices.InAttribute()] short Index);
        
        /// <summary>
        /// Returns a BSTR that the marshaller converts to a managed string and frees.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        string get_Modality([System.Runtime.InteropServices.InAttribute()] short Index);
        
        /// <summary>
        /// Same Index form as get_DeviceName, with its string returned the same way.
        /// </summary>
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall, MethodCodeType=System.Runtime.CompilerServices.MethodCodeType.Runtime)]
        [System.Runtime.CompilerServices.SpecialNameAttribute()]
        [return: System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)]
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        string get_FriendlyName([System.Runtime.InteropServices.InAttribute()] short Index);
    }
}
