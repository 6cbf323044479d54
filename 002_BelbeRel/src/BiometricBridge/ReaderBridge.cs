/*
 * Wraps a native fingerprint-reader library in static methods that turn its integer result codes
 * into exceptions or BM_ReturnCode values, and that move images between native structs and managed
 * BM_Image objects. Initialize must succeed before any capture call, because it creates the shared
 * ReaderCallback that each capture and wait call hands to native code; Shutdown releases the
 * library. During a capture or wait, native code reports status through that callback to
 * OnNativeStatus. OnNativeStatus raises StatusChanged with the caller's context object, which
 * crosses the boundary as a COM IUnknown pointer. The image helpers repeat one sequence: copy the
 * managed image to a native struct, call the library, free the struct, then build a managed result
 * and free any buffer the library returned.
 */
namespace BiometricBridge
{
    using System;
    using System.Runtime.InteropServices;

    internal static partial class ReaderBridge
    {
        /// <summary>
        /// Backing delegate for StatusChanged. OnNativeStatus reads it on whatever thread native
        /// code calls back on, while the add and remove accessors change it under the type lock.
        /// </summary>
        private static ReaderBridge.StatusHandler statusHandler;

        /// <summary>
        /// Delegate over OnNativeStatus that is passed to the native capture and wait calls.
        /// Because it is held in a static field, it stays reachable while native code may call it.
        /// It is null until Initialize succeeds, so capture calls made before then pass a null
        /// callback.
        /// </summary>
        internal static PbFlexBindings.PbFlexMethods.NativeCallback ReaderCallback;

        /// <summary>
        /// Raised from OnNativeStatus with the native status code and the context object given to
        /// CaptureImage or WaitForNoFinger, or null when none was given.
        /// </summary>
        internal static event ReaderBridge.StatusHandler StatusChanged
        {
            // Synchronized on a static accessor locks on the type object, so concurrent subscribe
            // and unsubscribe calls are serialized and neither can lose the other's delegate.
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            add
            {
                statusHandler += value;
            }
            [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.Synchronized)]
            remove
            {
                statusHandler -= value;
            }
        }

        /// <summary>
        /// Target of ReaderCallback. The context pointer is the IUnknown that CaptureImage or
        /// WaitForNoFinger obtained from the caller's context object. GetObjectForIUnknown turns it
        /// back into a managed object before handlers see it. Those methods drop their own
        /// reference only after the native call returns.
        /// </summary>
        private static unsafe void OnNativeStatus(int status, void* context)
        {
            // A null context means the caller passed no context object, so handlers receive null
            // instead of a marshalled object.
            if (context == null)
            {
                statusHandler?.Invoke(status, null);
                return;
            }
            IntPtr unknown = new IntPtr(context);
            statusHandler?.Invoke(status, Marshal.GetObjectForIUnknown(unknown));
        }

        /// <summary>
        /// Initializes the native library. Any exception thrown by the call itself is wrapped in
        /// ExternalException. A nonzero result is reported the same way, with ErrorFromCode text
        /// appended to the message.
        /// </summary>
        internal static unsafe void Initialize()
        {
            int result = 0;
            try
            {
                result = PbFlexBindings.PbFlexMethods.PbInitialize();
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBuAGkAdABpAGEAbABpAHoAZQA6ADoARABsAGwAIABhAGMAYwBlAHMAcwAgAGUAeABjAGUAcAB0AGkAbwBuAC4A"), ex);
            }
            // The raw result becomes the exception's error code. Every method below follows this
            // rule for unexpected nonzero results.
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBuAGkAdABpAGEAbABpAHoAZQA6ADoA") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            // The callback is created only after a successful initialize, so a failed Initialize
            // leaves ReaderCallback as it was.
            ReaderCallback = new PbFlexBindings.PbFlexMethods.NativeCallback(OnNativeStatus);
        }

        /// <summary>
        /// Releases the native library. ReaderCallback stays set, so a later Initialize simply
        /// replaces it.
        /// </summary>
        internal static void Shutdown()
        {
            int result = 0;
            try
            {
                result = PbFlexBindings.PbFlexMethods.PbRelease();
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAUgBlAGwAZQBhAHMAZQA6ADoARABsAGwAIABhAGMAYwBlAHMAcwAgAGUAeABjAGUAcAB0AGkAbwBuAC4A"), ex);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAUgBlAGwAZQBhAHMAZQA6ADoA") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
        }

        /// <summary>
        /// Builds one BM_Reader for each name the library lists. readers stays null when the
        /// library reports fewer than one reader.
        /// </summary>
        internal static unsafe void EnumerateReaders(out BelbeRel.BMFH.BM_Reader[] readers)
        {
            IntPtr nameList;
            int count;
            sbyte* current;
            int index = 0;
            string name;
            int length = 0;
            int result = 0;
            readers = null;
            try
            {
                // The loop below treats nameList as count zero-terminated single-byte strings
                // stored back to back in one native block. That block is freed with PbFree after
                // every name has been copied.
                result = PbFlexBindings.PbFlexMethods.PbListReadersA(out nameList, out count);
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoATABpAHMAdABCAGkAbwBtAGUAdAByAGkAYwBSAGUAYQBkAGUAcgBzADoAOgBEAGwAbAAgAGEAYwBjAGUAcwBzACAAZQB4AGMAZQBwAHQAaQBvAG4ALgA="), ex);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoATABpAHMAdABCAGkAbwBtAGUAdAByAGkAYwBSAGUAYQBkAGUAcgBzADoAOgA=") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            if (count < 1)
            {
                return;
            }
            readers = new BelbeRel.BMFH.BM_Reader[count];
            current = (sbyte*)nameList.ToPointer();
            for (index = 0; index < count; index++)
            {
                // current moves past the previous name, terminator included, before each read.
                // Since length is 0 on the first pass, the first name starts at the beginning of
                // the block.
                current += length;
                length = 0;
                // Counts bytes up to and including the terminating zero. Example: for a block
                // "AB\0C\0" with count 2, the first pass gives length 3 and name "AB". The second
                // pass moves current 3 bytes forward to "C", giving length 2 and name "C".
                while (current[length++] != 0)
                {
                }
                // The sbyte* string constructor reads up to the zero byte and decodes the bytes
                // with the platform's default encoding.
                name = new string(current);
                readers[index] = new BelbeRel.BMFH.BM_Reader(name);
            }
            try
            {
                // The block is freed only after the loop, because every name is read from inside
                // it.
                PbFlexBindings.PbFlexMethods.PbFree(nameList);
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoATABpAHMAdABCAGkAbwBtAGUAdAByAGkAYwBSAGUAYQBkAGUAcgBzADoAOgBEAGwAbAAgAGEAYwBjAGUAcwBzACAAZQB4AGMAZQBwAHQAaQBvAG4ALgA="), ex);
            }
        }

        /// <summary>
        /// Captures one image from reader within timeout, reporting status through ReaderCallback
        /// while it runs. Cancelled, TimedOut and Reader results come back as the return value,
        /// with image left null. Any other nonzero result throws ExternalException. On success the
        /// method returns Ok and a managed copy of the native image.
        /// </summary>
        internal static unsafe BelbeRel.BMFH.BM_ReturnCode CaptureImage(BelbeRel.BMFH.BM_Reader reader, uint timeout, out BelbeRel.BMFH.BM_Image image, object context)
        {
            IntPtr nativeImage;
            int result = 0;
            image = null;
            if (reader == null)
            {
                throw new ArgumentNullException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBJAG0AYQBnAGUAOgA6AEkAbgB2AGEAbABpAGQAIAByAGUAYQBkAGUAcgA="));
            }
            IntPtr unknown;
            // The context object crosses to native code as a COM IUnknown pointer.
            // GetIUnknownForObject adds a reference, and the finally block drops it with
            // Marshal.Release after the native call, whether that call succeeded or threw.
            if (context == null)
            {
                unknown = IntPtr.Zero;
            }
            else
            {
                unknown = Marshal.GetIUnknownForObject(context);
            }
            try
            {
                try
                {
                    // A reader without a smart-card handle is addressed by its identification
                    // string; otherwise PbScCaptureImage is called with the handle.
                    // WaitForNoFinger, GetRawImage and CancelCapture split their calls the same
                    // way.
                    if (reader.SmartCardHandle == IntPtr.Zero)
                    {
                        result = PbFlexBindings.PbFlexMethods.PbCaptureImageA(reader.ReaderIdentificationString.ToCharArray(), timeout, out nativeImage, ReaderCallback, unknown);
                    }
                    else
                    {
                        result = PbFlexBindings.PbFlexMethods.PbScCaptureImage(reader.SmartCardHandle, timeout, out nativeImage, ReaderCallback, unknown);
                    }
                }
                catch (Exception ex)
                {
                    throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBJAG0AYQBnAGUAOgA6AEQAbABsACAAYQBjAGMAZQBzAHMAIABlAHgAYwBlAHAAdABpAG8AbgAuAA=="), ex);
                }
            }
            finally
            {
                if (unknown != IntPtr.Zero)
                {
                    Marshal.Release(unknown);
                }
            }
            if (result != 0)
            {
                // These three codes are returned to the caller instead of thrown; every other
                // nonzero code is an exception.
                if ((int)BelbeRel.BMFH.BM_ReturnCode.Cancelled == result || (int)BelbeRel.BMFH.BM_ReturnCode.TimedOut == result || (int)BelbeRel.BMFH.BM_ReturnCode.Reader == result)
                {
                    return (BelbeRel.BMFH.BM_ReturnCode)result;
                }
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBJAG0AYQBnAGUAOgA6AA==") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            // The native image is converted to a managed BM_Image and then freed in the finally
            // block, so it is released even when the conversion throws. A conversion failure
            // surfaces as ApplicationException that carries the inner message.
            try
            {
                try
                {
                    BelbeRel.BMFH.BM_Image.FromNativeStruct(nativeImage, out image);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBJAG0AYQBnAGUA") + ex.Message, ex);
                }
            }
            finally
            {
                PbFlexBindings.PbFlexMethods.PbFreeImage(nativeImage.ToPointer());
            }
            return BelbeRel.BMFH.BM_ReturnCode.Ok;
        }

        /// <summary>
        /// Runs the native no-finger wait on reader with timeout, using the same context, callback
        /// and reader-addressing rules as CaptureImage. Cancelled, TimedOut and Reader results are
        /// returned and other nonzero results throw. A zero result returns Ok.
        /// </summary>
        internal static BelbeRel.BMFH.BM_ReturnCode WaitForNoFinger(BelbeRel.BMFH.BM_Reader reader, uint timeout, object context)
        {
            int result = 0;
            BelbeRel.BMFH.BM_ReturnCode returnCode = BelbeRel.BMFH.BM_ReturnCode.Ok;
            IntPtr unknown = IntPtr.Zero;
            if (reader == null)
            {
                throw new ArgumentNullException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAVwBhAGkAdABGAG8AcgBOAG8ARgBpAG4AZwBlAHIAOgA6AEkAbgB2AGEAbABpAGQAIAByAGUAYQBkAGUAcgA="));
            }
            // As in CaptureImage, the reference taken here is released in the finally block once
            // the native call has returned.
            if (context != null)
            {
                unknown = Marshal.GetIUnknownForObject(context);
            }
            try
            {
                try
                {
                    if (reader.SmartCardHandle == IntPtr.Zero)
                    {
                        result = PbFlexBindings.PbFlexMethods.PbWaitForNoFingerA(reader.ReaderIdentificationString.ToCharArray(), timeout, ReaderCallback, unknown);
                    }
                    else
                    {
                        result = PbFlexBindings.PbFlexMethods.PbScWaitForNoFinger(reader.SmartCardHandle, timeout, ReaderCallback, unknown);
                    }
                }
                catch (Exception ex)
                {
                    throw new ExternalException(Codec.DecodeBase64Text(""), ex);
                }
            }
            finally
            {
                if (unknown != IntPtr.Zero)
                {
                    Marshal.Release(unknown);
                }
            }
            // A zero result skips this block, so returnCode stays Ok.
            if (result != 0)
            {
                if ((int)BelbeRel.BMFH.BM_ReturnCode.Cancelled == result || (int)BelbeRel.BMFH.BM_ReturnCode.TimedOut == result || (int)BelbeRel.BMFH.BM_ReturnCode.Reader == result)
                {
                    returnCode = (BelbeRel.BMFH.BM_ReturnCode)result;
                }
                else
                {
                    throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAVwBhAGkAdABGAG8AcgBOAG8ARgBpAG4AZwBlAHIAOgA6AA==") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
                }
            }
            return returnCode;
        }

        /// <summary>
        /// Takes a raw image with no timeout and no status callback. Only the Reader result is
        /// returned as a code. Any other nonzero result, including Cancelled or TimedOut, throws
        /// ExternalException.
        /// </summary>
        internal static unsafe BelbeRel.BMFH.BM_ReturnCode GetRawImage(BelbeRel.BMFH.BM_Reader reader, out BelbeRel.BMFH.BM_Image image)
        {
            IntPtr nativeImage;
            int result = 0;
            image = null;
            if (reader == null)
            {
                throw new ArgumentNullException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBSAGEAdwBJAG0AYQBnAGUAOgA6AEkAbgB2AGEAbABpAGQAIAByAGUAYQBkAGUAcgA="));
            }
            try
            {
                if (reader.SmartCardHandle == IntPtr.Zero)
                {
                    result = PbFlexBindings.PbFlexMethods.PbCaptureRawImageA(reader.ReaderIdentificationString.ToCharArray(), out nativeImage);
                }
                else
                {
                    result = PbFlexBindings.PbFlexMethods.PbScCaptureRawImage(reader.SmartCardHandle, out nativeImage);
                }
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBSAGEAdwBJAG0AYQBnAGUAOgA6AEQAbABsACAAYQBjAGMAZQBzAHMAIABlAHgAYwBlAHAAdABpAG8AbgAuAA=="), ex);
            }
            if (result != 0)
            {
                if ((int)BelbeRel.BMFH.BM_ReturnCode.Reader == result)
                {
                    return (BelbeRel.BMFH.BM_ReturnCode)result;
                }
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBSAGEAdwBJAG0AYQBnAGUAOgA6AA==") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            // Same convert-then-free sequence as CaptureImage; the native image is released even
            // if conversion throws.
            try
            {
                try
                {
                    BelbeRel.BMFH.BM_Image.FromNativeStruct(nativeImage, out image);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBSAGEAdwBJAG0AYQBnAGUA") + ex.Message, ex);
                }
            }
            finally
            {
                PbFlexBindings.PbFlexMethods.PbFreeImage(nativeImage.ToPointer());
            }
            return BelbeRel.BMFH.BM_ReturnCode.Ok;
        }

        /// <summary>
        /// Asks the library to cancel on reader, addressed by name or smart-card handle. Every
        /// nonzero result throws, and no code is treated as an expected outcome.
        /// </summary>
        internal static void CancelCapture(BelbeRel.BMFH.BM_Reader reader)
        {
            int result = 0;
            if (reader == null)
            {
                throw new ArgumentNullException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAG4AYwBlAGwAOgA6AEkAbgB2AGEAbABpAGQAIAByAGUAYQBkAGUAcgA="));
            }
            try
            {
                if (reader.SmartCardHandle == IntPtr.Zero)
                {
                    result = PbFlexBindings.PbFlexMethods.PbCancelA(reader.ReaderIdentificationString.ToCharArray());
                }
                else
                {
                    result = PbFlexBindings.PbFlexMethods.PbScCancel(reader.SmartCardHandle);
                }
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text(""), ex);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
        }

        /// <summary>
        /// Queries quality, condition and presence for an existing managed image. option is a flag
        /// set choosing which outputs the native call fills, and each output that was not requested
        /// keeps its starting local value.
        /// </summary>
        internal static unsafe void GetImageStatus(BelbeRel.BMFH.BM_Image image, out int imageQuality, out BelbeRel.BMFH.BM_ImageCondition condition, out BelbeRel.BMFH.BM_ImagePresent present, BelbeRel.BMFH.BM_StatusOption option)
        {
            imageQuality = 0;
            condition = BelbeRel.BMFH.BM_ImageCondition.Unknown;
            present = BelbeRel.BMFH.BM_ImagePresent.False;
            int qualityValue = 0;
            // These starting values are what unrequested outputs return: quality 0, condition cast
            // from -1, and present cast from 0.
            int conditionValue = -1;
            int presentValue = 0;
            // The pointers target stack locals, which do not move, so they can be handed to native
            // code without a fixed statement.
            int* qualityPointer = &qualityValue;
            int* conditionPointer = &conditionValue;
            int* presentPointer = &presentValue;
            IntPtr nativeImage = IntPtr.Zero;
            int result = 0;
            // Only images with BioEnabled set are accepted.
            if (image == null || !image.BioEnabled)
            {
                throw new ArgumentException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoARgBpAG4AZwBlAHIAUwB0AGEAdAB1AHMAOgA6AEkAbgB2AGEAbABpAGQAIABpAG0AYQBnAGUALgA="), Codec.DecodeBase64Text(""));
            }
            byte options = (byte)option;
            // Rejects an empty flag set, any value above 15, and a flag set of exactly Image,
            // because this method has no image output to fill. A set that combines Image with
            // other flags passes this check.
            if (options == 0 || options > 15 || option == BelbeRel.BMFH.BM_StatusOption.Image)
            {
                throw new ArgumentException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoARgBpAG4AZwBlAHIAUwB0AGEAdAB1AHMAOgA6AEkAbgB2AGEAbABpAGQAIABvAHAAdABpAG8AbgBzAC4A"), Codec.DecodeBase64Text(""));
            }
            // An unrequested output is passed as a null pointer, so the native call has nowhere to
            // write it. Example: with only Quality and Present set, conditionPointer becomes null
            // and condition comes back cast from -1.
            if ((option & BelbeRel.BMFH.BM_StatusOption.Quality) == 0)
            {
                qualityPointer = null;
            }
            if ((option & BelbeRel.BMFH.BM_StatusOption.Condition) == 0)
            {
                conditionPointer = null;
            }
            if ((option & BelbeRel.BMFH.BM_StatusOption.Present) == 0)
            {
                presentPointer = null;
            }
            try
            {
                // The managed image is copied into a native struct. FreeNativeStruct releases that
                // struct after the call, even when the call throws.
                BelbeRel.BMFH.BM_Image.ToNativeStruct(image, out nativeImage);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBhAHAAdAB1AHIAZQBJAG0AYQBnAGUA") + ex.Message, ex);
            }
            try
            {
                try
                {
                    result = PbFlexBindings.PbFlexMethods.PbFingerStatus(nativeImage, presentPointer, qualityPointer, conditionPointer);
                }
                catch (Exception ex)
                {
                    throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoARgBpAG4AZwBlAHIAUwB0AGEAdAB1AHMAOgA6AEQAbABsACAAYQBjAGMAZQBzAHMAIABlAHgAYwBlAHAAdABpAG8AbgAuAA=="), ex);
                }
            }
            finally
            {
                BelbeRel.BMFH.BM_Image.FreeNativeStruct(ref nativeImage);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoARgBpAG4AZwBlAHIAUwB0AGEAdAB1AHMAOgA6AA==") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            // Outputs are assigned only after a zero result; if any exception is thrown, they keep
            // the defaults set at the top.
            imageQuality = qualityValue;
            condition = (BelbeRel.BMFH.BM_ImageCondition)conditionValue;
            present = (BelbeRel.BMFH.BM_ImagePresent)presentValue;
        }

        /// <summary>
        /// The same status query as GetImageStatus, but for a capture identified by handle. Here
        /// the Image flag is allowed: when it is set, the library returns a native image that is
        /// converted into image and then freed.
        /// </summary>
        internal static unsafe void GetImageStatusByHandle(int handle, out BelbeRel.BMFH.BM_Image image, out int imageQuality, out BelbeRel.BMFH.BM_ImageCondition condition, out BelbeRel.BMFH.BM_ImagePresent present, BelbeRel.BMFH.BM_StatusOption option)
        {
            void* nativeImage = null;
            // The native call writes an image pointer through imagePointer into nativeImage. When
            // Image is not requested, imagePointer is null, so nativeImage stays null and image
            // stays null.
            void** imagePointer = &nativeImage;
            image = null;
            imageQuality = 0;
            condition = BelbeRel.BMFH.BM_ImageCondition.Unknown;
            present = BelbeRel.BMFH.BM_ImagePresent.False;
            int qualityValue = 0;
            int conditionValue = -1;
            int presentValue = 0;
            int* qualityPointer = &qualityValue;
            int* conditionPointer = &conditionValue;
            int* presentPointer = &presentValue;
            int result = 0;
            byte options = (byte)option;
            // Unlike GetImageStatus, a flag set of exactly Image is accepted here, because this
            // call can return an image.
            if (options == 0 || options > 15)
            {
                throw new ArgumentException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoARgBpAG4AZwBlAHIAUwB0AGEAdAB1AHMAOgA6AEkAbgB2AGEAbABpAGQAIABvAHAAdABpAG8AbgBzAC4A"), Codec.DecodeBase64Text(""));
            }
            if ((option & BelbeRel.BMFH.BM_StatusOption.Quality) == 0)
            {
                qualityPointer = null;
            }
            if ((option & BelbeRel.BMFH.BM_StatusOption.Condition) == 0)
            {
                conditionPointer = null;
            }
            if ((option & BelbeRel.BMFH.BM_StatusOption.Present) == 0)
            {
                presentPointer = null;
            }
            if ((option & BelbeRel.BMFH.BM_StatusOption.Image) == 0)
            {
                imagePointer = null;
            }
            try
            {
                // Each pointer that is null here was cleared above because its flag was absent
                // from option.
                result = PbFlexBindings.PbFlexMethods.PbCbFingerStatus(handle, imagePointer, presentPointer, qualityPointer, conditionPointer);
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBCAF8ARgBpAG4AZwBlAHIAUwB0AGEAdAB1AHMAOgA6AEQAbABsACAAYQBjAGMAZQBzAHMAIABlAHgAYwBlAHAAdABpAG8AbgAuAA=="), ex);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBCAF8ARgBpAG4AZwBlAHIAUwB0AGEAdAB1AHMAOgA6AA==") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            // Conversion runs only when the library actually wrote an image pointer. The finally
            // block frees that image even if conversion throws.
            if (nativeImage != null)
            {
                try
                {
                    try
                    {
                        BelbeRel.BMFH.BM_Image.FromNativeStruct(new IntPtr(nativeImage), out image);
                    }
                    catch (Exception ex)
                    {
                        throw new ApplicationException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAQwBCAF8ARgBpAG4AZwBlAHIAUwB0AGEAdAB1AHMA") + ex.Message, ex);
                    }
                }
                finally
                {
                    PbFlexBindings.PbFlexMethods.PbFreeImage(nativeImage);
                }
            }
            // As in GetImageStatus, values that were not requested come back as their starting
            // locals.
            imageQuality = qualityValue;
            condition = (BelbeRel.BMFH.BM_ImageCondition)conditionValue;
            present = (BelbeRel.BMFH.BM_ImagePresent)presentValue;
        }

        /// <summary>
        /// Handle-based counterpart of CancelCapture; any nonzero result throws.
        /// </summary>
        internal static void CancelCaptureByHandle(int handle)
        {
            int result = 0;
            try
            {
                result = PbFlexBindings.PbFlexMethods.PbCbCancel(handle);
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text(""), ex);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
        }

        /// <summary>
        /// Asks the library for a width-by-height picture at resolution from the capture identified
        /// by handle. The result is wrapped as an 8-bit grayscale BM_Image with unknown sensor and
        /// finger. size is the buffer size the library reports.
        /// </summary>
        internal static void GetImageFromHandle(int handle, uint width, uint height, uint resolution, out BelbeRel.BMFH.BM_Image image, out uint size)
        {
            image = null;
            size = 0u;
            IntPtr buffer;
            int result = 0;
            try
            {
                result = PbFlexBindings.PbFlexMethods.PbCbGetImageForViewing(handle, width, height, resolution, out buffer, out size);
            }
            catch (Exception ex)
            {
                throw new ExternalException(Codec.DecodeBase64Text(""), ex);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            try
            {
                try
                {
                    // Sensor and finger are set to Unknown because only a handle is available
                    // here. ResampleImage instead copies them from its source image.
                    BelbeRel.BMFH.BM_Image.CreateFromNativeBuffer(width, height, resolution, 0u, 0u, BelbeRel.BMFH.BM_Sensor.Unknown, BelbeRel.BMFH.BM_PixelFormat.Format8bppGrayscale, BelbeRel.BMFH.BM_Finger.Unknown, buffer, out image);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Codec.DecodeBase64Text("") + ex.Message, ex);
                }
            }
            finally
            {
                // The native buffer is freed after CreateFromNativeBuffer whether or not that call
                // succeeded, so the image it builds must hold its own copy of the pixels.
                PbFlexBindings.PbFlexMethods.PbFree(buffer);
            }
        }

        /// <summary>
        /// Uses the library to produce a width-by-height 8-bit grayscale copy of image at
        /// resolution. The source must be BioEnabled. It is marshalled to a native struct that is
        /// freed right after the library call.
        /// </summary>
        internal static void ResampleImage(BelbeRel.BMFH.BM_Image image, uint width, uint height, uint resolution, out BelbeRel.BMFH.BM_Image resampled, out uint size)
        {
            resampled = null;
            size = 0u;
            IntPtr buffer;
            IntPtr nativeImage = IntPtr.Zero;
            int result = 0;
            if (image == null || !image.BioEnabled)
            {
                throw new ArgumentException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text(""));
            }
            try
            {
                BelbeRel.BMFH.BM_Image.ToNativeStruct(image, out nativeImage);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Codec.DecodeBase64Text("") + ex.Message, ex);
            }
            try
            {
                try
                {
                    result = PbFlexBindings.PbFlexMethods.PbGetImageForViewing(nativeImage, width, height, resolution, out buffer, out size);
                }
                catch (Exception ex)
                {
                    throw new ExternalException(Codec.DecodeBase64Text(""), ex);
                }
            }
            finally
            {
                BelbeRel.BMFH.BM_Image.FreeNativeStruct(ref nativeImage);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            try
            {
                try
                {
                    // Sensor and finger are carried over from the source image; the pixel format
                    // is 8-bit grayscale whatever the source format was.
                    BelbeRel.BMFH.BM_Image.CreateFromNativeBuffer(width, height, resolution, 0u, 0u, image.Sensor, BelbeRel.BMFH.BM_PixelFormat.Format8bppGrayscale, image.Finger, buffer, out resampled);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Codec.DecodeBase64Text("") + ex.Message, ex);
                }
            }
            finally
            {
                // As in GetImageFromHandle, the library buffer is freed once the managed image has
                // been built or has failed.
                PbFlexBindings.PbFlexMethods.PbFree(buffer);
            }
        }

        /// <summary>
        /// Converts image to a byte array through the library's BMP-buffer call. The native struct
        /// is freed after the call, and the returned buffer is copied into data and then freed with
        /// PbFree.
        /// </summary>
        internal static void ExportImage(BelbeRel.BMFH.BM_Image image, out byte[] data)
        {
            int result = 0;
            IntPtr buffer = IntPtr.Zero;
            uint size = 0u;
            IntPtr nativeImage = IntPtr.Zero;
            data = null;
            if (image == null)
            {
                throw new ArgumentNullException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text(""));
            }
            try
            {
                BelbeRel.BMFH.BM_Image.ToNativeStruct(image, out nativeImage);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBtAGEAZwBlAFQAbwBCAGkAdABtAGEAcABGAGkAbABlAA==") + ex.Message, ex);
            }
            try
            {
                try
                {
                    result = PbFlexBindings.PbFlexMethods.PbImageToBmpBuffer(nativeImage, out buffer, out size);
                }
                catch (Exception ex)
                {
                    throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBtAGEAZwBlAFQAbwBCAGkAdABtAGEAcABGAGkAbABlADoAOgBEAGwAbAAgAGEAYwBjAGUAcwBzACAAZQB4AGMAZQBwAHQAaQBvAG4ALgA="), ex);
                }
            }
            finally
            {
                BelbeRel.BMFH.BM_Image.FreeNativeStruct(ref nativeImage);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBtAGEAZwBlAFQAbwBCAGkAdABtAGEAcABGAGkAbABlADoAOgA=") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            // The library reports size as uint, and it is cast to int for Marshal.Copy; data
            // receives exactly size bytes.
            data = new byte[size];
            Marshal.Copy(buffer, data, 0, (int)size);
            PbFlexBindings.PbFlexMethods.PbFree(buffer);
        }

        /// <summary>
        /// Turns a byte array into a managed BM_Image through the library's BMP-buffer import. data
        /// is first copied into an HGlobal block because the native call takes an unmanaged
        /// pointer. That block is freed right after the call, and the native image it returns is
        /// freed after conversion.
        /// </summary>
        internal static unsafe void ImportImage(byte[] data, out BelbeRel.BMFH.BM_Image image)
        {
            int index = 0;
            int result = 0;
            IntPtr nativeImage = IntPtr.Zero;
            byte* buffer = null;
            uint length = 0u;
            if (data == null)
            {
                throw new ArgumentNullException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text(""));
            }
            try
            {
                // For an empty array, length is 0, the copy loop does not run, and the library is
                // called with length 0.
                buffer = (byte*)Marshal.AllocHGlobal(data.Length).ToPointer();
                length = (uint)data.Length;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Codec.DecodeBase64Text(""), ex);
            }
            // Copies byte by byte. length equals data.Length, so every index is in range for both
            // buffers.
            for (index = 0; index < length; index++)
            {
                buffer[index] = data[index];
            }
            try
            {
                try
                {
                    result = PbFlexBindings.PbFlexMethods.PbBmpBufferToImage(new IntPtr(buffer), length, out nativeImage);
                }
                catch (Exception ex)
                {
                    throw new ExternalException(Codec.DecodeBase64Text(""), ex);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(new IntPtr(buffer));
            }
            // A nonzero result throws after the HGlobal block has already been freed, and
            // nativeImage is not touched in that case.
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            try
            {
                try
                {
                    BelbeRel.BMFH.BM_Image.FromNativeStruct(nativeImage, out image);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Codec.DecodeBase64Text("") + ex.Message, ex);
                }
            }
            finally
            {
                PbFlexBindings.PbFlexMethods.PbFreeImage(nativeImage.ToPointer());
            }
        }

        /// <summary>
        /// Same flow as ExportImage, except that the library call is PbImageToWsqBuffer.
        /// </summary>
        internal static void ExportCompressedImage(BelbeRel.BMFH.BM_Image image, out byte[] data)
        {
            int result = 0;
            IntPtr buffer = IntPtr.Zero;
            uint size = 0u;
            IntPtr nativeImage = IntPtr.Zero;
            data = null;
            if (image == null)
            {
                throw new ArgumentNullException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBtAGEAZwBlAFQAbwBXAFMAUQBGAGkAbABlADoAOgBJAG4AdgBhAGwAaQBkACAAaQBtAGEAZwBlAC4A"));
            }
            try
            {
                BelbeRel.BMFH.BM_Image.ToNativeStruct(image, out nativeImage);
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBtAGEAZwBlAFQAbwBXAFMAUQBGAGkAbABlAA==") + ex.Message, ex);
            }
            try
            {
                try
                {
                    result = PbFlexBindings.PbFlexMethods.PbImageToWsqBuffer(nativeImage, out buffer, out size);
                }
                catch (Exception ex)
                {
                    throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBtAGEAZwBlAFQAbwBXAFMAUQBGAGkAbABlADoAOgBEAGwAbAAgAGEAYwBjAGUAcwBzACAAZQB4AGMAZQBwAHQAaQBvAG4ALgA="), ex);
                }
            }
            finally
            {
                BelbeRel.BMFH.BM_Image.FreeNativeStruct(ref nativeImage);
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoASQBtAGEAZwBlAFQAbwBXAFMAUQBGAGkAbABlADoAOgA=") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            // As in ExportImage, data receives exactly size bytes, and only then is the native
            // buffer freed.
            data = new byte[size];
            Marshal.Copy(buffer, data, 0, (int)size);
            PbFlexBindings.PbFlexMethods.PbFree(buffer);
        }

        /// <summary>
        /// Same flow as ImportImage, except that the library call is PbWsqBufferToImage.
        /// </summary>
        internal static unsafe void ImportCompressedImage(byte[] data, out BelbeRel.BMFH.BM_Image image)
        {
            int index = 0;
            int result = 0;
            IntPtr nativeImage = IntPtr.Zero;
            byte* buffer = null;
            uint length = 0u;
            if (data == null)
            {
                throw new ArgumentNullException(Codec.DecodeBase64Text(""), Codec.DecodeBase64Text(""));
            }
            try
            {
                buffer = (byte*)Marshal.AllocHGlobal(data.Length).ToPointer();
                length = (uint)data.Length;
            }
            catch (Exception ex)
            {
                throw new ApplicationException(Codec.DecodeBase64Text(""), ex);
            }
            for (index = 0; index < length; index++)
            {
                buffer[index] = data[index];
            }
            try
            {
                try
                {
                    result = PbFlexBindings.PbFlexMethods.PbWsqBufferToImage(new IntPtr(buffer), length, out nativeImage);
                }
                catch (Exception ex)
                {
                    throw new ExternalException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAVwBTAFEARgBpAGwAZQBUAG8ASQBtAGEAZwBlADoAOgBEAGwAbAAgAGEAYwBjAGUAcwBzACAAZQB4AGMAZQBwAHQAaQBvAG4ALgA="), ex);
                }
            }
            finally
            {
                Marshal.FreeHGlobal(new IntPtr(buffer));
            }
            if (result != 0)
            {
                throw new ExternalException(Codec.DecodeBase64Text("") + BelbeRel.BMFH.BM_Error.ErrorFromCode(result), result);
            }
            try
            {
                try
                {
                    // The native image is converted, then freed in the finally block even when
                    // conversion throws.
                    BelbeRel.BMFH.BM_Image.FromNativeStruct(nativeImage, out image);
                }
                catch (Exception ex)
                {
                    throw new ApplicationException(Codec.DecodeBase64Text("OgA6AEIATQAtAE4ARQBUAC0AQgBhAGMAawBlAG4AZAA6ADoAVwBTAFEARgBpAGwAZQBUAG8ASQBtAGEAZwBlAA==") + ex.Message, ex);
                }
            }
            finally
            {
                PbFlexBindings.PbFlexMethods.PbFreeImage(nativeImage.ToPointer());
            }
        }
    }
}
