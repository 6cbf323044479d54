/*
 * Declares managed entry points into the native pb_flex_h.dll library, all using the C calling
 * convention and ANSI marshalling. The calls come in parallel families: names ending in A address
 * a reader by a char array name, the Sc calls address a card handle, and the Cb calls take an int
 * context. Capture and conversion calls return native image or buffer pointers through out
 * parameters as opaque IntPtr values, which are then passed to other calls here, and every call
 * returns an int status.
 */
namespace PbFlexBindings
{
	internal static class PbFlexMethods
	{
		/// <summary>
		/// Every DllImport below spells out this file name rather than reading the constant, so
		/// renaming the library means changing each attribute.
		/// </summary>
		private const string LibraryName = "pb_flex_h.dll";

		/// <summary>
		/// The attribute gives a marshalled instance Cdecl like the imports. An instance passed to
		/// a capture or wait call must stay referenced for as long as native code may call it, or
		/// the garbage collector can reclaim it.
		/// </summary>
		[System.Runtime.InteropServices.UnmanagedFunctionPointer(System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal unsafe delegate void NativeCallback(int status, void* context);

		/// <summary>
		/// Cancels by an int context, whereas PbCancelA and PbScCancel take a reader name and a
		/// card handle.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_cb_cancel", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbCbCancel(int context);

		/// <summary>
		/// Native code writes an image pointer through image and three ints through present,
		/// quality and condition, so callers need unsafe code with pointers to stack locals or
		/// pinned memory.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_cb_finger_status", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern unsafe int PbCbFingerStatus(int context, void** image, int* present, int* quality, int* condition);

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_cb_get_image_for_viewing", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbCbGetImageForViewing(int context, uint width, uint height, uint flags, out System.IntPtr buffer, out uint size);

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_free", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbFree(System.IntPtr memory);

		/// <summary>
		/// Typed void* rather than IntPtr, so an IntPtr value has to be converted with ToPointer()
		/// inside unsafe code.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_free_image", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern unsafe int PbFreeImage(void* image);

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_initialize", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbInitialize();

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_release", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbRelease();

		/// <summary>
		/// Returns a native list pointer and an element count through the out parameters, and the
		/// element layout has to come from the library's own definition.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_list_readersA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbListReadersA(out System.IntPtr readers, out int count);

		/// <summary>
		/// readerName is marshalled as a C array of ANSI characters with no terminator added, so a
		/// name the library reads as a C string needs a trailing '\0' in the array. The callback is
		/// typed MulticastDelegate, and passing a NativeCallback gives native code a Cdecl function
		/// pointer.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_capture_imageA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbCaptureImageA(char[] readerName, uint timeout, out System.IntPtr image, System.MulticastDelegate callback, System.IntPtr context);

		/// <summary>
		/// Takes the same reader name, timeout, callback and context as PbCaptureImageA but returns
		/// no image.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_wait_for_no_fingerA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbWaitForNoFingerA(char[] readerName, uint timeout, System.MulticastDelegate callback, System.IntPtr context);

		/// <summary>
		/// Takes no timeout or callback, so the calling thread stays in the call until the native
		/// function returns.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_capture_raw_imageA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbCaptureRawImageA(char[] readerName, out System.IntPtr image);

		/// <summary>
		/// Card-handle counterpart of PbCaptureImageA; the IntPtr card replaces the name array, so
		/// no character marshalling happens.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_sc_capture_image", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbScCaptureImage(System.IntPtr card, uint timeout, out System.IntPtr image, System.MulticastDelegate callback, System.IntPtr context);

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_sc_capture_raw_image", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbScCaptureRawImage(System.IntPtr card, out System.IntPtr image);

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_sc_wait_for_no_finger", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbScWaitForNoFinger(System.IntPtr card, uint timeout, System.MulticastDelegate callback, System.IntPtr context);

		/// <summary>
		/// Works on an image pointer the caller already holds and writes three ints through
		/// caller-supplied pointers, like PbCbFingerStatus.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_finger_status", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern unsafe int PbFingerStatus(System.IntPtr image, int* present, int* quality, int* condition);

		/// <summary>
		/// The output is a buffer pointer plus a size, and callers need the size to copy the data
		/// into managed memory, for example with Marshal.Copy.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_get_image_for_viewing", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbGetImageForViewing(System.IntPtr image, uint width, uint height, uint flags, out System.IntPtr buffer, out uint size);

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_image_to_bmp_buffer", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbImageToBmpBuffer(System.IntPtr image, out System.IntPtr buffer, out uint size);

		/// <summary>
		/// Takes a pointer and size in the same form that PbImageToBmpBuffer writes out, so one
		/// call's output can be passed straight to the other.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_bmp_buffer_to_image", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbBmpBufferToImage(System.IntPtr buffer, uint size, out System.IntPtr image);

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_image_to_wsq_buffer", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbImageToWsqBuffer(System.IntPtr image, out System.IntPtr buffer, out uint size);

		/// <summary>
		/// Uses the same pointer-and-size pairing as the BMP calls.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_wsq_buffer_to_image", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbWsqBufferToImage(System.IntPtr buffer, uint size, out System.IntPtr image);

		/// <summary>
		/// Follows the same char array rules as PbCaptureImageA.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_cancelA", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbCancelA(char[] readerName);

		/// <summary>
		/// Card-addressed cancel that matches the PbSc capture and wait calls.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_sc_cancel", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern int PbScCancel(System.IntPtr card);
	}
}
