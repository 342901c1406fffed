/*
 * Hides text by XORing each character with the repeating KEY and carrying the result as UTF-8 in
 * Base64; decode undoes the same steps in reverse order.
 */
using System;
using System.Text;


public class EncryptManager
{
  private static EncryptManager instance;

  public const string KEY = "YOUR_ENCRYPTION_KEY";

  public static string encode(string text)
  {
    byte[] bytes = UTF8Encoding.UTF8.GetBytes(xorMessage(text.Trim()));
    return Convert.ToBase64String(bytes);
  }

  public static string decode(string text)
  {
    string str = xorMessage(UTF8Encoding.UTF8.GetString(Convert.FromBase64String(text)));
    return str.Trim();
  }

  private static string xorMessage(string message)
  {
    try
    {
      if (message == null) {
        return null;
      }
      char[] keyChars = KEY.ToCharArray();
      char[] str = message.ToCharArray();
      int length = str.Length;
      int keyLen = keyChars.Length;
      char[] newChars = new char[length];
      for (int i = 0; i < length; i++) {
        // XOR with the same key character twice restores the original, so this one method serves
        // both directions. i % keyLen repeats the key: with a 4-character key, index 5 uses key
        // character 1.
        newChars[i] = ((char)(str[i] ^ keyChars[(i % keyLen)]));
      }
      str = null;
      keyChars = null;
      return new string(newChars);
    }
    catch (Exception) {
      return null;
    }
  }
}
