/*
 * Drives the reader bridge from the console in this order: initialize, list the readers, and
 * capture from the first reader with a limit of 10000. It then writes the image as BMP and WSQ
 * files, imports both files back, resamples the image to half size and waits for the finger to
 * lift. A status handler prints finger presence, quality and condition while the capture runs.
 * Both return paths call Shutdown, and the exit code is 0 on success, 1 when there is no reader
 * and 2 when the capture fails.
 */
using System;
using System.IO;
using BelbeRel.BMFH;
using BiometricBridge;

namespace BelbeRelExample
{
    /// <summary>
    /// The caller's part of BelbeRel: capture a finger on the first reader and write it as BMP and
    /// WSQ into the folder given on the command line (default: the current folder).
    /// </summary>
    static class Program
    {
        static int Main(string[] args)
        {
            string folder = args.Length > 0 ? args[0] : ".";
            ReaderBridge.Initialize();
            ReaderBridge.EnumerateReaders(out BM_Reader[] readers);
            if (readers == null)
            {
                Console.WriteLine("No fingerprint reader.");
                // Shutdown runs before this early return as well as at the end, pairing it with
                // the Initialize call above.
                ReaderBridge.Shutdown();
                return 1;
            }
            foreach (BM_Reader reader in readers) Console.WriteLine("Reader: " + reader.ReaderIdentificationString);

            // The handler is registered before CaptureImage, so it receives the capture's status
            // calls. It asks for the frame status through the operation handle, not through an
            // image.
            ReaderBridge.StatusChanged += (handle, context) =>
            {
                ReaderBridge.GetImageStatusByHandle(handle, out BM_Image frame, out int quality, out BM_ImageCondition condition,
                    out BM_ImagePresent present, BM_StatusOption.Present | BM_StatusOption.Quality | BM_StatusOption.Condition);
                Console.WriteLine("  status: finger {0}, quality {1}, condition {2}", present, quality, condition);
            };
            Console.WriteLine("Put a finger on " + readers[0].ReaderIdentificationString);
            BM_ReturnCode result = ReaderBridge.CaptureImage(readers[0], 10000, out BM_Image image, null);
            Console.WriteLine("Capture: " + result);
            if (result == BM_ReturnCode.Ok)
            {
                ReaderBridge.GetImageStatus(image, out int quality, out BM_ImageCondition condition, out BM_ImagePresent present,
                    BM_StatusOption.Present | BM_StatusOption.Quality | BM_StatusOption.Condition);
                Console.WriteLine("Image {0}x{1} at {2} dpi: finger {3}, quality {4}, condition {5}",
                    image.Width, image.Height, image.Resolution, present, quality, condition);

                ReaderBridge.ExportImage(image, out byte[] bmp);
                File.WriteAllBytes(Path.Combine(folder, "finger.bmp"), bmp);
                ReaderBridge.ExportCompressedImage(image, out byte[] wsq);
                File.WriteAllBytes(Path.Combine(folder, "finger.wsq"), wsq);
                Console.WriteLine("Wrote finger.bmp ({0} bytes) and finger.wsq ({1} bytes)", bmp.Length, wsq.Length);

                ReaderBridge.ImportImage(File.ReadAllBytes(Path.Combine(folder, "finger.bmp")), out BM_Image fromBmp);
                ReaderBridge.ImportCompressedImage(File.ReadAllBytes(Path.Combine(folder, "finger.wsq")), out BM_Image fromWsq);
                Console.WriteLine("Read back: BMP {0}x{1}, WSQ {2}x{3}", fromBmp.Width, fromBmp.Height, fromWsq.Width, fromWsq.Height);

                // Width, height and resolution are halved with integer division. For example, a
                // 357x392 image at 500 dpi becomes 178x196 at 250. The returned size is printed as
                // a byte count.
                ReaderBridge.ResampleImage(image, image.Width / 2, image.Height / 2, image.Resolution / 2, out BM_Image half, out uint size);
                Console.WriteLine("Resampled to {0}x{1} ({2} bytes)", half.Width, half.Height, size);

                Console.WriteLine("Lift the finger");
                Console.WriteLine("Wait for no finger: " + ReaderBridge.WaitForNoFinger(readers[0], 3000, null));
            }
            ReaderBridge.Shutdown();
            return result == BM_ReturnCode.Ok ? 0 : 2;
        }
    }
}
