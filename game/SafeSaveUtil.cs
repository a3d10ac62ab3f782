/*
 * Encrypts and decrypts strings with Rijndael in CBC mode with PKCS7 padding, and passes the
 * ciphertext as Base64 text. Both directions load the same password text asset, turn it into a
 * 16-byte key with MakeKey and use the same IV, so SetString and GetString undo each other.
 */
using UnityEngine;
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;



/// <summary>
/// セーブの文字列の暗号化.
/// </summary>
public static class SafeSaveUtil
{
	/// <summary>
	/// セーブ文字列の暗号化.
	/// </summary>
	/// <returns>暗号化後の文字列.</returns>
	/// <param name="_value">暗号化する文字列.</param>
	public static string SetString(string _value)
	{
		string _keyCode = GetTextString();
		
		// Text is taken as UTF-16 bytes: "12" becomes 4 bytes, which are padded to one 16-byte
		// block and give 24 Base64 characters.
		byte[] _input = System.Text.Encoding.Unicode.GetBytes(_value);
		// rijndaelオブジェクトの作成
		RijndaelManaged _aes = new RijndaelManaged()
		{
			Mode = CipherMode.CBC,
			Padding = PaddingMode.PKCS7,
			Key = MakeKey(_keyCode),
			IV = new byte[16],
		};
		// 暗号化の作成
		var _encryptor = _aes.CreateEncryptor(_aes.Key, _aes.IV);

		// 出力ストリームの作成
		MemoryStream _cryptStream = new MemoryStream();

		// 暗号ストリームの作成
		CryptoStream _cs = new CryptoStream(_cryptStream, _encryptor, CryptoStreamMode.Write);
		// 暗号化して、指定したメモリストに書き込み
		_cs.Write(_input, 0, _input.Length);
		// FlushFinalBlock writes the padded last block; reading the MemoryStream before this call
		// would lose that block.
		_cs.FlushFinalBlock();
		// ここでbyte配列として暗号化データは取得できる
		byte[] _encryptData = _cryptStream.ToArray();
		// メモリストリームを閉じる
		_cryptStream.Close();
		// 暗号化ストリームを閉じる
		_cs.Close();
		
		// 暗号化文字列をbase64に変換
		string _encryptTextbase64 = Convert.ToBase64String(_encryptData);
		return _encryptTextbase64;
	}

	/// <summary>
	/// 文字列の複合化.
	/// </summary>
	/// <returns>セーブ文字列暗号化前の文字列.</returns>
	/// <param name="_value">暗号化後の文字列.</param>
	public static string GetString(string _value)
	{
		string _keyCode = GetTextString();
		
		// The ciphertext is never shorter than the plaintext, so an output buffer sized from
		// _input is large enough. The count that is read back drops the padding; for example, 16
		// encrypted bytes yield 4 for "12".
		byte[] _input = Convert.FromBase64String(_value);
		// rijndaelオブジェクトの作成
		RijndaelManaged _aes = new RijndaelManaged()
		{
			Mode = CipherMode.CBC,
			Padding = PaddingMode.PKCS7,
			Key = MakeKey(_keyCode),
			IV = new byte[16],
		};
		// decryptorオブジェクトの作成
		var _decryptor = _aes.CreateDecryptor(_aes.Key, _aes.IV);
		
		// 暗号化データのストリームを作成
		MemoryStream _cryptSteram = new MemoryStream(_input);
		// データ処理用のCryptoStreamオブジェクトの作成
		CryptoStream _decCryptStream = new CryptoStream(_cryptSteram, _decryptor, CryptoStreamMode.Read);
		// データを格納するためのバイト型配列を作成
		byte[] numArray = new byte[_input.Length];
		// 暗号をほどく処理
		Int32 _length = _decCryptStream.ReadAtLeast(numArray, numArray.Length, false);
		// メモリストリームを閉じる
		_cryptSteram.Close();
		// 復号化ストリームを閉じる
		_decCryptStream.Close();
		
		// 復号化データをテキストにしてかえす
		string _plainText = System.Text.Encoding.Unicode.GetString(numArray, 0, _length); 
		return _plainText;
	}
	
	/// <summary>
	/// 鍵の作成.
	/// </summary>
	/// <returns>鍵.</returns>
	/// <param name="Ps_Key">暗号文</param>
	private static byte[] MakeKey(string Ps_Key)
	{
		// The key is 16 ASCII bytes, and characters outside ASCII become '?'. A password of 16 or
		// more bytes is cut to its first 16, and a shorter one is repeated; for example, "abcde"
		// gives abcdeabcdeabcdea.
		byte[] _keyArray = new byte[16];

		byte[] _byte = new ASCIIEncoding().GetBytes(Ps_Key);

		if(_byte.Length < 16)
		{
			int i = 0;
			while(i <= 15)
			{
				for(int j = 0; j < _byte.Length; ++j)
				{
					// The inner loop can pass 15 partway through a round, so this stops filling
					// once all 16 slots are set.
					if(i > 15)
					{
						break;
					}
					_keyArray[i++] = _byte[j];
				}
			}
		}
		else
		{
			for(int i = 0; i < 16; ++i)
			{
				_keyArray[i] = _byte[i];
			}
		}
		return _keyArray;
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
