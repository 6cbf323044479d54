/*
 * Mirrors a native record at fixed byte offsets: four uints, three ints, then a pointer-sized
 * handle at offset 28.
 */
using System.Runtime.InteropServices;

namespace PbFlexStructures
{
	[StructLayout(LayoutKind.Explicit)]
	internal struct NativeStatusBlock
	{
		[FieldOffset(0)]
		[MarshalAs(UnmanagedType.U4)]
		public uint Flags;

		[FieldOffset(4)]
		[MarshalAs(UnmanagedType.U4)]
		public uint Version;

		[FieldOffset(8)]
		[MarshalAs(UnmanagedType.U4)]
		public uint Length;

		[FieldOffset(12)]
		[MarshalAs(UnmanagedType.U4)]
		public uint Checksum;

		[FieldOffset(16)]
		[MarshalAs(UnmanagedType.I4)]
		public int StatusCode;

		[FieldOffset(20)]
		[MarshalAs(UnmanagedType.I4)]
		public int ErrorCode;

		[FieldOffset(24)]
		[MarshalAs(UnmanagedType.I4)]
		public int ResultCode;

		/// <summary>
		/// SysUInt makes Handle 4 bytes in a 32-bit process and 8 in a 64-bit one, so the fields
		/// end at byte 32 or 36.
		/// </summary>
		[FieldOffset(28)]
		[MarshalAs(UnmanagedType.SysUInt)]
		public System.IntPtr Handle;
	}
}
