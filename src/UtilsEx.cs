/*
 * Base64 of a string's UTF-8 bytes, e.g. "hi" gives "aGk=".
 */
using System;
using System.Text;

public class UtilsEx
{
	public static string ConvertStringToBase64(string text)
	{
		return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
	}
}
