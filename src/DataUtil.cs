/*
 * Key-value store for saved settings. It is held in memory as a Hashtable of strings and persisted
 * as one encrypted JSON blob under the PlayerPrefs key "data". Typed setters turn values into text
 * and go through SetString, which saves the full table on every call; typed getters parse that
 * text and fall back to a default when it is missing or malformed. Load must run first: it creates
 * the table and ties the saved data to the device identifier.
 */
using System;
using System.Security.Cryptography;
using System.Text;
using System.Collections;
using UnityEngine;

public class DataUtil
{
	public static bool encrypt = false;

    /// <summary>
    /// Null until Load runs; every other method here expects it to exist.
    /// </summary>
    private static Hashtable table;

    public DataUtil() { }

    public static void SetString(string name, string val)
    {
        if (table.ContainsKey(name))
        {
            table[name] = val;
        }
        else
        {
            table.Add(name, val);
        }
		
        Save();
    }

    public static string GetString(string name)
    {
        if (table.ContainsKey(name))
            return (string)table[name];
        return string.Empty;
    }

    public static void SetInt(string name, int val)
    {
        // Ints are stored as decimal text, so 42 becomes "42".
        SetString(name, string.Empty + val);
    }

    public static int GetInt(string name)
    {
        string str = GetString(name);
        int res;
        // A missing key gives an empty string, which fails to parse and yields 0.
        if (int.TryParse(str, out res))
        {
            return res;
        }
        return 0;
    }

    public static void SetFloat(string name, float val)
    {
        SetString(name, string.Empty + val);
    }

    public static float GetFloat(string name, float def)
    {
        string str = GetString(name);
        float res;
        if (float.TryParse(str, out res))
        {
            return res;
        }
        return def;
    }

    public static void SetBool(string name, bool val)
    {
        SetInt(name, val ? 1 : 0);
    }

    /// <summary>
    /// Any nonzero stored int reads as true.
    /// </summary>
    public static bool GetBool(string name)
    {
        int val = GetInt(name);
        if (val == 0) return false;
        return true;
    }
	
	public static void Load()
	{
		if (PlayerPrefs.HasKey("data"))
		{
			string jsonStr = Decrypt(PlayerPrefs.GetString("data"));
			
			// Null means decryption failed. Such a blob, or one that decrypts to empty text, is
			// deleted, and the store starts empty.
			if (!string.IsNullOrEmpty(jsonStr))
			{
				table = jsonStr.hashtableFromJson();
				
				// The stored "secret key" binds the data to this device; an empty identifier is
				// replaced by a fixed fallback string.
				string uniqueIdentifier = SystemInfo.deviceUniqueIdentifier;
				if (string.IsNullOrEmpty(uniqueIdentifier))
				{
					uniqueIdentifier = "datadata";
				}
				Debug.Log("device uniqueIdentifier loaded");
			
				if (table.ContainsKey("secret key"))
				{
					// Data saved under a different identifier is wiped, and the empty table is
					// saved.
					if ((string)table["secret key"] != uniqueIdentifier)
					{
						ClearData();
					}
				}
				else
				{
					// This entry is only added in memory; it is written to PlayerPrefs with the
					// next save.
					table.Add("secret key", uniqueIdentifier);
				}
			
				return;
			}
			else
			{
				PlayerPrefs.DeleteKey("data");
			}
				
		}
		else
		{
			Debug.Log("pref has not data key");
		}
		
		table = new Hashtable();
	}

    public static void Save()
    {
        // The whole table is serialized on every call, so each single-key change costs a full
        // encode, encrypt and store.
        string jsonStr = table.toJson();
		
		string encryptedStr = Encrypt(jsonStr);
		
        PlayerPrefs.SetString("data", encryptedStr);
    }
	
	public static void ClearData()
	{
		table.Clear();
		Save();
	}
	
	private static string Encrypt(string toEncrypt)
    {
        // AES with a fixed 32-byte key, ECB mode and PKCS7 padding; Decrypt below mirrors these
        // settings, and the ciphertext is returned as Base64 text.
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("PLACEHOLDER_KEY_32_BYTES_0000000");
        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.Key = keyArray;
        rijndael.Mode = CipherMode.ECB;
        rijndael.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rijndael.CreateEncryptor();
        byte[] toEncryptArray = UTF8Encoding.UTF8.GetBytes(toEncrypt);
        byte[] resultArray = cTransform.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
        return Convert.ToBase64String(resultArray, 0, resultArray.Length);

    }

	private static string Decrypt(string toDecrypt)
    {
        byte[] keyArray = UTF8Encoding.UTF8.GetBytes("PLACEHOLDER_KEY_32_BYTES_0000000");
        RijndaelManaged rijndael = new RijndaelManaged();
        rijndael.Key = keyArray;
        rijndael.Mode = CipherMode.ECB;
        rijndael.Padding = PaddingMode.PKCS7;

        ICryptoTransform cTransform = rijndael.CreateDecryptor();
        // Base64 parsing happens outside the try, so malformed text throws here; only a failed
        // transform returns null.
        byte[] toDecryptArray = Convert.FromBase64String(toDecrypt);
		try
		{
	        byte[] resultArray = cTransform.TransformFinalBlock(toDecryptArray, 0, toDecryptArray.Length);
	        return UTF8Encoding.UTF8.GetString(resultArray);

		}
		catch(Exception)
		{
			return null;
		}
    }
}
