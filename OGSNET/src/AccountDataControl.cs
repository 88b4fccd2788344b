/*
 * Stores the account list in a file as a random IV followed by the AES-256-encrypted
 * BinaryFormatter form of the list. The key is the SHA-256 hash of the constructor's passphrase,
 * and GetCrypto builds each AES object from that key, so a file reads back only with the
 * passphrase that saved it. Load rebuilds only the types that the nested binder allows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;

namespace OGSNET {
	/// <summary>
	/// Accountデータを取り扱うクラス
	/// </summary>
	public class AccountDataControl {
		/// <summary>
		/// Accountデータクラスのインスタンスを初期化する。
		/// </summary>
		/// <param name="path">パス</param>
		/// <param name="key">キー</param>
		public AccountDataControl(string path, string key) {
			Accounts = new List<AccountData>();
			Path = path;
			HashAlgorithm hash;

			try
			{
				// SHA256Cng throws PlatformNotSupportedException where CNG is unavailable, and the
				// managed implementation then takes over with the same digest.
				hash = new SHA256Cng();
			}
			catch (PlatformNotSupportedException)
			{
				hash = new SHA256Managed();
			}
			// The UTF-16 bytes of the passphrase hash to 32 bytes, which is exactly the 256-bit
			// key size that GetCrypto sets.
			Key = hash.ComputeHash(Encoding.Unicode.GetBytes(key));
			hash.Dispose();
		}

		/// <summary>
		/// ファイルから読み取る
		/// </summary>
		public void Load() {
			SymmetricAlgorithm scp = GetCrypto();

			BinaryFormatter bf = new BinaryFormatter();
			bf.Binder = new AccountDataBinder();

			Stream fs;
			try {
				fs = new FileStream(Path, FileMode.Open, FileAccess.Read);
			} catch (IOException) {
				// A file that is missing or cannot be opened (FileNotFoundException is an
				// IOException) gives an empty list instead of an error.
				Accounts.Clear();
				return;
			}

			// The first BlockSize/8 bytes, 16 for AES's 128-bit block, are the IV that Save wrote;
			// it must be set before the decryptor is created.
			byte[] iv = new byte[scp.BlockSize / 8];
			fs.Read(iv, 0, scp.BlockSize / 8);
			scp.IV = iv;

			CryptoStream cs = new CryptoStream(
				fs,
				scp.CreateDecryptor(),
				CryptoStreamMode.Read
			);

			try {
				Accounts = (List<AccountData>)bf.Deserialize(cs);
			} catch {
				// A file that cannot be read still gives back its handle.
				fs.Dispose();
				scp.Dispose();
				throw;
			}

			cs.Close();
			cs.Dispose();
			fs.Dispose();
			scp.Dispose();
		}

		/// <summary>
		/// ファイルに保存する
		/// </summary>
		public void Save() {
			SymmetricAlgorithm scp = GetCrypto();
			scp.GenerateIV();

			BinaryFormatter bf = new BinaryFormatter();

			FileStream fs = new FileStream(Path, FileMode.Create, FileAccess.Write, FileShare.None);

			CryptoStream cs = new CryptoStream(
				fs,
				scp.CreateEncryptor(),
				CryptoStreamMode.Write
			);

			// The IV goes straight to the file stream in plain form ahead of the ciphertext,
			// matching what Load reads first.
			fs.Write(scp.IV, 0, scp.BlockSize / 8);
			bf.Serialize(cs, Accounts);

			cs.Close();
			fs.Dispose();
			cs.Dispose();
			scp.Dispose();
		}

		/// <summary>
		/// 対称アルゴリズムを取得する
		/// </summary>
		/// <returns>対称アルゴリズム</returns>
		private SymmetricAlgorithm GetCrypto() {
			AesCryptoServiceProvider crypto = new AesCryptoServiceProvider();
			crypto.KeySize = 256;
			crypto.Key = Key;

			return crypto;
		}

		/// <summary>
		/// ファイルパスを取得する
		/// </summary>
		public string Path { get; private set; }

		/// <summary>
		/// 暗号化キーを取得する
		/// </summary>
		public byte[] Key { get; private set; }

		/// <summary>
		/// アカウントデータを取得または設定する。
		/// </summary>
		public List<AccountData> Accounts { get; set; }

		/// <summary>
		/// 読み込みを許可する型を制限するバインダ
		/// </summary>
		private sealed class AccountDataBinder : SerializationBinder {
			public override Type BindToType(string assemblyName, string typeName) {
				Type type = Type.GetType(typeName + ", " + assemblyName, false);
				if (type == null || !IsAllowed(type))
					throw new SerializationException("許可されていない型です: " + typeName);
				return type;
			}

			/// <summary>
			/// Arrays, List and Nullable pass only if every element or argument type passes; any
			/// other type must come from this assembly or be primitive, an enum or one of the
			/// listed types.
			/// </summary>
			private static bool IsAllowed(Type type) {
				if (type.IsArray)
					return IsAllowed(type.GetElementType());
				if (type.IsGenericType) {
					Type definition = type.GetGenericTypeDefinition();
					return (definition == typeof(List<>) || definition == typeof(Nullable<>))
						&& type.GetGenericArguments().All(IsAllowed);
				}
				return type.Assembly == typeof(AccountDataControl).Assembly
					|| type.IsPrimitive || type.IsEnum
					|| type == typeof(string) || type == typeof(DateTime)
					|| type == typeof(TimeSpan) || type == typeof(decimal) || type == typeof(Guid);
			}
		}
	}
}
