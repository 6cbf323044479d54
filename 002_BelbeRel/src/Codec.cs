/// <summary>
/// Small helpers: InvertChars turns each character's low byte b into char 255 - b, DecodeBase64Text
/// reads Base64 bytes as UTF-16 little-endian text, and the rest return fixed values or do nothing.
/// </summary>
internal class Codec
{
	internal static void ResetState(bool value)
	{
	}

	internal static string InvertChars(string text)
	{
		string result = "";
		int index;
		for (index = 0; index < text.Length; index++)
		{
			// The (byte) cast keeps only the low 8 bits, so 'A' (65) gives char 190, and any
			// character above 255 loses its high byte first.
			result = string.Concat(result, (char)(byte.MaxValue - (byte)text[index]));
		}
		string inverted = result;
		return inverted;
	}

	internal static string DecodeBase64Text(string text)
	{
		byte[] bytes = System.Convert.FromBase64String(text);
		string decoded = System.Text.Encoding.Unicode.GetString(bytes, 0, bytes.Length);
		return decoded;
	}

	internal static int ReturnZero()
	{
		return 0;
	}

	internal static object ReturnNull()
	{
		return null;
	}

	internal static void DoNothing()
	{
	}
}
