/*
 * Wraps a fingerprint image as a managed object and converts it to and from the reader library's
 * unmanaged struct. Reading copies the pixel buffer into a managed array sized from width, height
 * and pixel format. Writing allocates a new struct and a new pixel block in unmanaged global
 * memory, and both must later go through FreeNativeStruct. The two reserved fields are carried
 * along unchanged, so a round trip preserves them.
 */
using System;
using System.Runtime.InteropServices;

namespace BelbeRel.BMFH
{
    /// <summary>
    /// A fingerprint image. Images read from the reader library are BioEnabled (fit for finger
    /// status and resampling); images made from a viewing buffer are for display only.
    /// </summary>
    public class BM_Image
    {
        /// <summary>
        /// The reader library's image struct: 8-bit pixels row by row, Width * Height bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential)]
        private struct NativeImage
        {
            /// <summary>
            /// Field order and types must match the native struct, because sequential layout maps
            /// each field to its offset. Reordering or retyping a field shifts Pixels and corrupts
            /// every read.
            /// </summary>
            public uint Width;
            public uint Height;
            public uint Resolution;
            public uint ReservedA;
            public uint ReservedB;
            public int Sensor;
            public int PixelFormat;
            public int Finger;
            public IntPtr Pixels;
        }

        private uint reservedA;
        private uint reservedB;

        public uint Width { get; private set; }
        public uint Height { get; private set; }
        public uint Resolution { get; private set; }
        public BM_Sensor Sensor { get; private set; }
        public BM_PixelFormat PixelFormat { get; private set; }
        public BM_Finger Finger { get; private set; }
        public byte[] Pixels { get; private set; }
        public bool BioEnabled { get; private set; }

        private static int PixelBytes(uint width, uint height, BM_PixelFormat format)
        {
            // One-bit images pack eight pixels per byte, with each row rounded up to whole bytes.
            // Every other format counts one byte per pixel. For example, 10x4 at 1bpp gives
            // (10+7)/8*4 = 8 bytes, and 10x4 in any other format gives 40.
            return (int)(format == BM_PixelFormat.Format1bppGrayscale ? (width + 7) / 8 * height : width * height);
        }

        public static void FromNativeStruct(IntPtr nativeImage, out BM_Image image)
        {
            NativeImage native = (NativeImage)Marshal.PtrToStructure(nativeImage, typeof(NativeImage));
            CreateFromNativeBuffer(native.Width, native.Height, native.Resolution, native.ReservedA, native.ReservedB,
                (BM_Sensor)native.Sensor, (BM_PixelFormat)native.PixelFormat, (BM_Finger)native.Finger, native.Pixels, out image);
            // Only images read from a native struct are marked BioEnabled; CreateFromNativeBuffer
            // alone leaves the flag false.
            image.BioEnabled = true;
        }

        /// <summary>
        /// Copies the image into memory of its own; FreeNativeStruct releases it.
        /// </summary>
        public static void ToNativeStruct(BM_Image image, out IntPtr nativeImage)
        {
            NativeImage native = new NativeImage
            {
                Width = image.Width, Height = image.Height, Resolution = image.Resolution,
                ReservedA = image.reservedA, ReservedB = image.reservedB, Sensor = (int)image.Sensor,
                PixelFormat = (int)image.PixelFormat, Finger = (int)image.Finger,
                Pixels = Marshal.AllocHGlobal(image.Pixels.Length),
            };
            Marshal.Copy(image.Pixels, 0, native.Pixels, image.Pixels.Length);
            nativeImage = Marshal.AllocHGlobal(Marshal.SizeOf(typeof(NativeImage)));
            // The struct goes into a second allocation that holds the pixel pointer. The false
            // argument tells StructureToPtr there is no earlier content to free.
            Marshal.StructureToPtr(native, nativeImage, false);
        }

        public static void FreeNativeStruct(ref IntPtr nativeImage)
        {
            if (nativeImage == IntPtr.Zero) return;
            NativeImage native = (NativeImage)Marshal.PtrToStructure(nativeImage, typeof(NativeImage));
            // The pixel block is found through the pointer read back from the struct, so it must
            // be freed before the struct's own memory is released.
            Marshal.FreeHGlobal(native.Pixels);
            Marshal.FreeHGlobal(nativeImage);
            nativeImage = IntPtr.Zero;
        }

        public static void CreateFromNativeBuffer(uint width, uint height, uint resolution, uint reservedA, uint reservedB,
            BM_Sensor sensor, BM_PixelFormat pixelFormat, BM_Finger finger, IntPtr buffer, out BM_Image image)
        {
            image = new BM_Image
            {
                Width = width, Height = height, Resolution = resolution, reservedA = reservedA, reservedB = reservedB,
                Sensor = sensor, PixelFormat = pixelFormat, Finger = finger,
                Pixels = new byte[PixelBytes(width, height, pixelFormat)],
            };
            Marshal.Copy(buffer, image.Pixels, 0, image.Pixels.Length);
        }
    }
}
