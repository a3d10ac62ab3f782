/*
 * Wraps PlayerPrefs so that key names and values are both stored only as SafeSaveUtil ciphertext,
 * with ints and floats kept as their text form. A second Triple DES scheme, keyed by the MD5 hash
 * of the loaded password text, is used only to find, convert and delete entries written in that
 * format, and HasKey moves such an entry to the current format before it answers. The getters
 * assume the key exists, so callers check HasKey first.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;

/// <summary>
/// PlayerPrefsの暗号化用
/// </summary>
public static class RbPlayerPrefs 
{
	/// <summary>
	/// 文字列の暗号化.
	/// </summary>
	/// <returns>暗号化した文字列.</returns>
	/// <param name="text">文字列.</param>
	private static string GetEncodedText(string text)
	{
		// The same input always gives the same output because SafeSaveUtil uses a fixed key and
		// IV, and this is what lets an encrypted key name be looked up again.
		return SafeSaveUtil.SetString(text);
	}
	
	/// <summary>
	/// 文字列の複合化.
	/// </summary>
	/// <returns>復号化した文字列.</returns>
	/// <param name="text">文字列.</param>
	private static string GetDecodedText(string text)
	{
		return SafeSaveUtil.GetString(text);
	}
	/// <summary>
	/// 文字列の暗号化.
	/// </summary>
	/// <returns>暗号化した文字列.</returns>
	/// <param name="text">文字列.</param>
	private static string GetEncodedTextOld(string text)
	{
		//-- MD5ハッシュ生成
		var md5hash = new MD5CryptoServiceProvider();
		// MD5 yields 16 bytes, which TripleDES accepts as its key, and ECB mode encrypts the same
		// text the same way each time, so the encoded key name stays stable.
		var desHashValue = md5hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(GetTextString()));
		
		//-- 暗号化する文字列をbyte配列に
		var textByte = System.Text.Encoding.UTF8.GetBytes(text);
		
		//-- DES暗号処理生成
		var desProvider = new TripleDESCryptoServiceProvider();
		
		desProvider.Key = desHashValue;
		desProvider.Mode = CipherMode.ECB;
		
		//-- 暗号化オブジェクト生成
		var encryptor = desProvider.CreateEncryptor();
		
		//-- 暗号化
		var encryptText = encryptor.TransformFinalBlock(textByte, 0, textByte.Length);
		
		//-- base64へ変換
		return Convert.ToBase64String(encryptText);
	}
	
	/// <summary>
	/// 文字列の複合化.
	/// </summary>
	/// <returns>復号化した文字列.</returns>
	/// <param name="text">文字列.</param>
	private static string GetDecodedTextOld(string text)
	{
		//-- MD5ハッシュ生成
		var md5hash = new MD5CryptoServiceProvider();
		// Key and mode must match GetEncodedTextOld for decryption to succeed.
		var desHashValue = md5hash.ComputeHash(System.Text.Encoding.UTF8.GetBytes(GetTextString()));
		
		//-- 復号化する文字列をbyte配列に
		var textByte = Convert.FromBase64String(text);
		
		//-- DES暗号処理生成
		var desProvider = new TripleDESCryptoServiceProvider();
		
		desProvider.Key = desHashValue;
		desProvider.Mode = CipherMode.ECB;
		
		//-- 復号化オブジェクト生成
		var encryptor = desProvider.CreateDecryptor();
		
		//-- 復号化
		var encryptText = encryptor.TransformFinalBlock(textByte, 0, textByte.Length);
		
		//-- 文字列へ変換して返す
		return System.Text.Encoding.UTF8.GetString(encryptText);
	}
	
	/// <summary>
	/// キーが存在するか.
	/// </summary>
	/// <returns>キーがあるか.</returns>
	/// <param name="key">キー.</param>
	public static bool HasKey(string key, bool isConvert = true)
	{
		// When converting, an entry under the Triple DES key name is decrypted, removed, rewritten
		// under the SafeSaveUtil key name with its value re-encrypted, and flushed, so the check
		// below finds it.
		if(isConvert)
		{
			if(PlayerPrefs.HasKey(GetEncodedTextOld(key)))
			{
				var text = GetDecodedTextOld(PlayerPrefs.GetString(GetEncodedTextOld(key)));
				PlayerPrefs.DeleteKey(GetEncodedTextOld(key));
				PlayerPrefs.SetString(GetEncodedText(key), GetEncodedText(text));
				Save();
			}
		}
		else
		{
			// Without conversion, any Triple DES entry for this key is discarded, so only the
			// current format counts.
			PlayerPrefs.DeleteKey(GetEncodedTextOld(key));
		}
		return PlayerPrefs.HasKey(GetEncodedText(key));
	}
	
	/// <summary>
	/// 暗号化された値をintで取得する.
	/// </summary>
	/// <returns>値.</returns>
	/// <param name="key">キー.</param>
	public static int GetInt(string key)
	{
		string decodedValue = GetDecodedText(PlayerPrefs.GetString(GetEncodedText(key)));
		// Convert.ToInt32 throws FormatException if the decrypted text is not an integer.
		return Convert.ToInt32(decodedValue);
	}
	
	/// <summary>
	/// 値を暗号化してintで保存する.
	/// </summary>
	/// <param name="key">キー.</param>
	/// <param name="value">値.</param>
	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetString(GetEncodedText(key), GetEncodedText(value.ToString()));
	}
	
	/// <summary>
	/// 暗号化された値をstringで取得する.
	/// </summary>
	/// <returns>値.</returns>
	/// <param name="key">キー.</param>
	public static string GetString(string key)
	{
		return GetDecodedText(PlayerPrefs.GetString(GetEncodedText(key)));
	}
	
	/// <summary>
	/// 値を暗号化してstringで保存する.
	/// </summary>
	/// <param name="key">キー.</param>
	/// <param name="value">値.</param>
	public static void SetString(string key, string value)
	{
		// Because value.ToString() is called, a null value throws instead of being stored.
		PlayerPrefs.SetString(GetEncodedText(key), GetEncodedText(value.ToString()));
	}
	
	/// <summary>
	/// 暗号化された値をfloatで取得する.
	/// </summary>
	/// <returns>値.</returns>
	/// <param name="key">キー.</param>
	public static float GetFloat(string key)
	{
		string decodedValue = GetDecodedText(PlayerPrefs.GetString(GetEncodedText(key)));
		
		// The value was written with float.ToString and is read back as a double, then narrowed;
		// for example, "0.5" gives 0.5f.
		return (float)Convert.ToDouble(decodedValue);
	}
	
	/// <summary>
	/// 値を暗号化してfloatで保存する.
	/// </summary>
	/// <param name="key">キー.</param>
	/// <param name="value">値.</param>
	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetString(GetEncodedText(key), GetEncodedText(value.ToString()));
	}
	
	/// <summary>
	/// 値を削除する.
	/// </summary>
	/// <param name="key">キー.</param>
	public static void DeleteKey(string key)
	{
		PlayerPrefs.DeleteKey(GetEncodedText(key));
	}
	
	/// <summary>
	/// 変更点をディスクに保存する.
	/// </summary>
	public static void Save()
	{
		// The setters do not flush; only this method and HasKey's conversion call
		// PlayerPrefs.Save.
		PlayerPrefs.Save();
	}
	
	/// <summary>
	/// すべてのキーを削除する.
	/// </summary>
	public static void DeleteAll()
	{
		PlayerPrefs.DeleteAll();
	}
	
	/// <summary>
	/// パスワードの取得.
	/// </summary>
	/// <returns>パスワード.</returns>
	private static string GetTextString()
	{
		var newText = RbResources.Instance.Load("NonBundle/SafeSaveData", typeof(TextAsset), true) as TextAsset;
		return newText.text;
	}
}
