/*
 * Tests a fingerprint-reader bridge against two readers set up through environment variables:
 * "Finger" serves a synthetic fingerprint image and "Empty" serves none. Each test gets a fresh
 * constructor run, which writes the image file, sets the environment, calls
 * ReaderBridge.Initialize and subscribes a handler that records every status callback handle in
 * the handles list. Dispose undoes these steps in reverse. The tests then drive capture, status
 * queries, image export and import, resampling, waiting, cancelling and error returns through the
 * static ReaderBridge, so every handler a test adds to StatusChanged must be removed again.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading.Tasks;
using BelbeRel.BMFH;
using BiometricBridge;
using Xunit;

namespace Tests
{
    /// <summary>
    /// ReaderBridge over the fingerprint-reader stand-in: reader "Finger" has a finger on it
    /// (a PGM image made here), reader "Empty" has none.
    /// </summary>
    public class ReaderBridgeTests : IDisposable
    {
        /// <summary>
        /// Present, Quality and Condition together: a valid option set for GetImageStatus, as
        /// ErrorPaths shows zero and Image alone are rejected.
        /// </summary>
        private const BM_StatusOption All = BM_StatusOption.Present | BM_StatusOption.Quality | BM_StatusOption.Condition;
        /// <summary>
        /// A per-run GUID in the name stops separate test runs from writing over each other's image
        /// file.
        /// </summary>
        private static readonly string FingerFile = Path.Combine(Path.GetTempPath(), "finger-" + Guid.NewGuid().ToString("N") + ".pgm");
        private static readonly BM_Reader Finger = new BM_Reader("Finger"), Empty = new BM_Reader("Empty");
        /// <summary>
        /// Filled by onStatus with each handle passed to StatusChanged; tests read its count to see
        /// that callbacks happened.
        /// </summary>
        private readonly List<int> handles = new List<int>();
        /// <summary>
        /// Kept in a field so Dispose can unsubscribe the same delegate instance.
        /// </summary>
        private ReaderBridge.StatusHandler onStatus;

        public ReaderBridgeTests()
        {
            // 200 by 300 pixels, one byte each, stored row by row, so pixel (x, y) sits at y * 200
            // + x.
            byte[] pixels = new byte[200 * 300];
            for (int y = 0; y < 300; y++)
                for (int x = 0; x < 200; x++)
                {
                    // An ellipse centred at (100, 150) with half-axes 80 and 120. For example,
                    // (180, 150) gives 1 + 0, which is not below 1, so it lies outside.
                    bool inside = Math.Pow((x - 100) / 80.0, 2) + Math.Pow((y - 150) / 120.0, 2) < 1;
                    // Inside the ellipse, diagonal stripes alternate between 30 and 220 as x / 6 +
                    // y / 9 changes parity; outside it stays white (255), so the sensor area reads
                    // as empty.
                    pixels[y * 200 + x] = (byte)(inside ? ((x / 6 + y / 9) % 2 == 0 ? 30 : 220) : 255);
                }
            // Binary PGM: the "P5" header, then width and height, then the maximum grey level,
            // followed by the raw pixel bytes.
            File.WriteAllBytes(FingerFile, System.Text.Encoding.ASCII.GetBytes("P5\n200 300\n255\n").Concat(pixels).ToArray());
            // The readers' order here is the order EnumerateReadersListsTheReaders expects back.
            Environment.SetEnvironmentVariable("PB_READERS", "Finger;Empty");
            // Entries pair with PB_READERS by position: the image file goes with "Finger", and the
            // empty entry after the semicolon goes with "Empty".
            Environment.SetEnvironmentVariable("PB_FINGERS", FingerFile + ";");
            ReaderBridge.Initialize();
            onStatus = (handle, context) => handles.Add(handle);
            ReaderBridge.StatusChanged += onStatus;
        }

        public void Dispose()
        {
            // Unsubscribes before Shutdown so that no late callback reaches this test's list.
            ReaderBridge.StatusChanged -= onStatus;
            ReaderBridge.Shutdown();
            File.Delete(FingerFile);
        }

        private static BM_Image Capture()
        {
            // Fails the test unless the capture returns Ok within 2000 ms; used by most tests as
            // their source image.
            Assert.Equal(BM_ReturnCode.Ok, ReaderBridge.CaptureImage(Finger, 2000, out BM_Image image, null));
            return image;
        }

        [Fact]
        public void EnumerateReadersListsTheReaders()
        {
            ReaderBridge.EnumerateReaders(out BM_Reader[] readers);
            Assert.Equal(new[] { "Finger", "Empty" }, readers.Select(r => r.ReaderIdentificationString));
        }

        [Fact]
        public void CaptureCallsBackWithAHandleWhoseStatusAndImageCanBeRead()
        {
            BM_ImagePresent seen = BM_ImagePresent.False;
            BM_Image frame = null, view = null;
            ReaderBridge.StatusHandler read = (handle, context) =>
            {
                // Runs inside the status callback, so the handle is still live. Adding Image to
                // All also returns the frame, which must equal the final captured image.
                ReaderBridge.GetImageStatusByHandle(handle, out frame, out int quality, out BM_ImageCondition condition, out seen, All | BM_StatusOption.Image);
                ReaderBridge.GetImageFromHandle(handle, 50, 75, 125, out view, out uint size);
            };
            ReaderBridge.StatusChanged += read;
            BM_Image image = Capture();
            Assert.NotEmpty(handles);
            Assert.Equal(BM_ImagePresent.True, seen);
            Assert.Equal(image.Pixels, frame.Pixels);
            Assert.Equal(new uint[] { 50, 75, 125 }, new[] { view.Width, view.Height, view.Resolution });
            Assert.False(view.BioEnabled);

            // With no handler at all, the reader's status calls find none and the capture still ends.
            ReaderBridge.StatusChanged -= read;
            // Removes the fixture's own recorder as well, leaving StatusChanged with no
            // subscribers at all.
            ReaderBridge.StatusChanged -= onStatus;
            Assert.Equal(image.Pixels, Capture().Pixels);
        }

        [Fact]
        public void ImageStatusTellsAFingerFromAnEmptySensor()
        {
            ReaderBridge.GetImageStatus(Capture(), out int quality, out BM_ImageCondition condition, out BM_ImagePresent present, All);
            Assert.Equal(BM_ImagePresent.True, present);
            Assert.Equal(BM_ImageCondition.Ok, condition);
            Assert.InRange(quality, 50, 100);

            // GetRawImage reads the sensor once without waiting for a finger, so the empty reader
            // returns Ok with a blank image rather than timing out.
            Assert.Equal(BM_ReturnCode.Ok, ReaderBridge.GetRawImage(Empty, out BM_Image blank));
            ReaderBridge.GetImageStatus(blank, out quality, out condition, out present, All);
            Assert.Equal(BM_ImagePresent.False, present);
            Assert.Equal(BM_ImageCondition.BadFinger, condition);
            Assert.Equal(0, quality);
        }

        [Fact]
        public void BmpAndWsqExportsImportBackToTheSameImage()
        {
            BM_Image image = Capture();
            ReaderBridge.ExportImage(image, out byte[] bmp);
            // A BMP file starts with 'B'.
            Assert.Equal((byte)'B', bmp[0]);
            ReaderBridge.ImportImage(bmp, out BM_Image fromBmp);
            Assert.Equal(image.Pixels, fromBmp.Pixels);
            Assert.Equal(image.Resolution, fromBmp.Resolution);

            ReaderBridge.ExportCompressedImage(image, out byte[] wsq);
            Assert.True(wsq.Length < image.Pixels.Length);
            ReaderBridge.ImportCompressedImage(wsq, out BM_Image fromWsq);
            Assert.Equal(image.Pixels, fromWsq.Pixels);
            Assert.Throws<ExternalException>(() => ReaderBridge.ImportImage(new byte[] { 1, 2, 3 }, out BM_Image none));
            Assert.Throws<ExternalException>(() => ReaderBridge.ImportCompressedImage(new byte[] { 1, 2, 3 }, out BM_Image none));
        }

        [Fact]
        public void ResampleScalesAndGivesAViewingImage()
        {
            BM_Image image = Capture();
            ReaderBridge.ResampleImage(image, 100, 150, 250, out BM_Image half, out uint size);
            // The size is width times height, 15,000, at one byte per pixel.
            Assert.Equal(100u * 150u, size);
            // Halving each side should roughly keep the mean grey level, so the means may differ
            // by at most 5.
            Assert.InRange(half.Pixels.Average(b => (double)b) - image.Pixels.Average(b => (double)b), -5, 5);
            // The resampled image is refused as input both for status and for a second resample.
            Assert.Throws<ArgumentException>(() => ReaderBridge.GetImageStatus(half, out int q, out BM_ImageCondition c, out BM_ImagePresent p, All));
            Assert.Throws<ArgumentException>(() => ReaderBridge.ResampleImage(half, 10, 10, 10, out BM_Image again, out size));
        }

        [Fact]
        public void WaitForNoFingerEndsWhenTheSensorIsEmptyElseTimesOut()
        {
            Assert.Equal(BM_ReturnCode.Ok, ReaderBridge.WaitForNoFinger(Empty, 1000, null));
            // The finger never lifts from "Finger", so the 200 ms wait ends as TimedOut.
            Assert.Equal(BM_ReturnCode.TimedOut, ReaderBridge.WaitForNoFinger(Finger, 200, null));
        }

        [Fact]
        public void CaptureIsCancelledFromTheCallbackOrByTheReader()
        {
            // Cancelling from inside the callback uses the handle the bridge has just passed in.
            ReaderBridge.StatusHandler cancel = (handle, context) => ReaderBridge.CancelCaptureByHandle(handle);
            ReaderBridge.StatusChanged += cancel;
            Assert.Equal(BM_ReturnCode.Cancelled, ReaderBridge.CaptureImage(Empty, 5000, out BM_Image image, null));
            ReaderBridge.StatusChanged -= cancel;

            Task<BM_ReturnCode> capture = Task.Run(() => ReaderBridge.CaptureImage(Empty, 5000, out BM_Image none, null));
            while (handles.Count < 2) System.Threading.Thread.Sleep(10);
            ReaderBridge.CancelCapture(Empty);
            Assert.Equal(BM_ReturnCode.Cancelled, capture.Result);
        }

        [Fact]
        public void ErrorPaths()
        {
            Assert.Throws<ArgumentNullException>(() => ReaderBridge.CaptureImage(null, 10, out BM_Image image, null));
            Assert.Throws<ArgumentNullException>(() => ReaderBridge.WaitForNoFinger(null, 10, null));
            Assert.Throws<ArgumentNullException>(() => ReaderBridge.GetRawImage(null, out BM_Image image));
            Assert.Throws<ArgumentNullException>(() => ReaderBridge.CancelCapture(null));
            BM_Reader unknown = new BM_Reader("Nowhere");
            Assert.Equal(BM_ReturnCode.Reader, ReaderBridge.CaptureImage(unknown, 10, out BM_Image none, null));
            Assert.Equal(BM_ReturnCode.Reader, ReaderBridge.GetRawImage(unknown, out none));
            // "Empty" never shows a finger, so a 100 ms capture times out and leaves the out image
            // null.
            Assert.Equal(BM_ReturnCode.TimedOut, ReaderBridge.CaptureImage(Empty, 100, out none, null));
            Assert.Null(none);

            BM_Image image2 = Capture();
            // Zero, Image on its own and 16 are each rejected.
            foreach (BM_StatusOption bad in new[] { (BM_StatusOption)0, BM_StatusOption.Image, (BM_StatusOption)16 })
                Assert.Throws<ArgumentException>(() => ReaderBridge.GetImageStatus(image2, out int q, out BM_ImageCondition c, out BM_ImagePresent p, bad));
            Assert.Throws<ArgumentException>(() => ReaderBridge.GetImageStatusByHandle(1, out BM_Image i, out int q, out BM_ImageCondition c, out BM_ImagePresent p, 0));
            // No capture is running under handle 99, so the call throws with ErrorCode 1.
            ExternalException noCapture = Assert.Throws<ExternalException>(() => ReaderBridge.CancelCaptureByHandle(99));
            Assert.Equal(1, noCapture.ErrorCode);
            // Known codes map to their name; an unknown code comes back as its number in text.
            Assert.Equal("TimedOut", BM_Error.ErrorFromCode(16));
            Assert.Equal("99", BM_Error.ErrorFromCode(99));
        }
    }
}
