/*
 * Declares three native template calls in pb_flex_h.dll; each takes an image pointer first,
 * returns an int status and writes its outputs through caller-supplied pointers.
 */
namespace PbFlexInterop
{
	internal static class EnrollmentNative
	{
		internal const string LibraryName = "pb_flex_h.dll";

		/// <summary>
		/// Writes two native buffer pointers and their sizes; the sizes here are uint, while the
		/// other two calls use int.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_fh_create_enrollment_data", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern unsafe int PbFhCreateEnrollmentData(System.IntPtr image, int option, byte** enrollmentData, uint* enrollmentSize, byte** extraData, uint* extraSize);

		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_fh_create_verification_data", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern unsafe int PbFhCreateVerificationData(System.IntPtr image, byte* templateData, int templateSize, byte** verificationData, int* verificationSize);

		/// <summary>
		/// The outcome of the check comes back through result, separately from the returned status.
		/// </summary>
		[System.Runtime.InteropServices.DllImport("pb_flex_h.dll", EntryPoint = "pb_fh_validate_template", CharSet = System.Runtime.InteropServices.CharSet.Ansi, CallingConvention = System.Runtime.InteropServices.CallingConvention.Cdecl)]
		internal static extern unsafe int PbFhValidateTemplate(System.IntPtr image, byte* templateData, int templateSize, byte* extraData, int extraSize, int* result);
	}
}
