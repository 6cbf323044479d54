namespace BelbeRel.BMFH
{
    /// <summary>
    /// Names a native return code: the BM_ReturnCode name where one exists, else the number.
    /// </summary>
    public static class BM_Error
    {
        public static string ErrorFromCode(int code)
        {
            return System.Enum.IsDefined(typeof(BM_ReturnCode), code) ? ((BM_ReturnCode)code).ToString() : code.ToString();
        }
    }
}
