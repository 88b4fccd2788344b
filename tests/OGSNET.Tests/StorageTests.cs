/*
 * Checks the account file through AccountDataControl. A save and a load under the same key text
 * give equal accounts, passwords included, and the file holds no plain user name. A missing file
 * loads as an empty list, replacing what was in memory. The last test writes a file in the layout
 * the summary gives, with the IV first and then the AES stream of a BinaryFormatter list, under
 * the control's Key, so that only the binder can refuse what is inside.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security.Cryptography;
using System.Text;
using Xunit;

namespace OGSNET.Tests
{
    /// <summary>Account.dat: AES with the IV in front, a key from the user's SID, a binder.</summary>
    public class StorageTests
    {
        private static string NewPath()
        {
            return Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
        }

        [Fact]
        public void SavesAndLoadsAccountsUnderTheSameKeyOnly()
        {
            var path = NewPath();
            // The key text has the form of a SID; a second SID below must fail to load the same
            // file.
            var saved = new AccountDataControl(path, "S-1-22-1-1000");
            saved.Accounts.Add(new AccountData("GameOn", "alice", "pw"));
            saved.Accounts.Add(new AccountData("GameOn.Allods"));
            saved.Save();

            var loaded = new AccountDataControl(path, "S-1-22-1-1000");
            loaded.Load();
            Assert.Equal(saved.Accounts, loaded.Accounts);
            Assert.Equal("pw", loaded.Accounts[0].Password);
            // The user name must not show in the file's bytes read as UTF-16 text.
            Assert.DoesNotContain("alice", Encoding.Unicode.GetString(File.ReadAllBytes(path)));

            // A different key text yields a different key, so loading throws during decryption or
            // deserialization.
            Assert.ThrowsAny<System.Exception>(() => new AccountDataControl(path, "S-1-22-1-1001").Load());
        }

        [Fact]
        public void MissingFileIsAnEmptyList()
        {
            var control = new AccountDataControl(NewPath(), "key");
            control.Accounts.Add(new AccountData("GameOn", "alice", "pw"));
            control.Load();
            Assert.Empty(control.Accounts);
        }

        [Fact]
        public void RefusesTypesTheBinderDoesNotAllow()
        {
            var path = NewPath();
            var control = new AccountDataControl(path, "key");
            // A new provider holds a random IV, which is written before the encrypted data, where
            // Load reads it.
            using (var aes = new AesCryptoServiceProvider { KeySize = 256, Key = control.Key })
            using (var file = new FileStream(path, FileMode.Create))
            {
                file.Write(aes.IV, 0, aes.IV.Length);
                using (var crypto = new CryptoStream(file, aes.CreateEncryptor(), CryptoStreamMode.Write))
                    new BinaryFormatter().Serialize(crypto, new List<object> { new Hashtable() });
            }
            // A Hashtable is not among the types the binder allows, so Load throws
            // SerializationException rather than returning it.
            Assert.Throws<SerializationException>(() => control.Load());
        }
    }
}
