/*
 * Encrypts and decrypts save data with AES under a key set by SetEncryptionKey. Each encryption
 * uses a fresh IV stored in front of the cipher text. Values travel as UTF-8 bytes.
 */
using System;
using System.Security.Cryptography;
using System.Text;

public class ValueEncryptManager : ISingleton
{
    public static ValueEncryptManager Instance { get { return Singleton<ValueEncryptManager>.Instance; } }

    private byte[] _key;

    public bool Init()
    {
        return true;
    }

    public void SetEncryptionKey(string key)
    {
        _key = SHA256.HashData(Encoding.UTF8.GetBytes(key));
    }

    public byte[] Encrypt(byte[] data)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = _key;
            aes.GenerateIV();
            byte[] cipher = aes.EncryptCbc(data, aes.IV);
            byte[] result = new byte[aes.IV.Length + cipher.Length];
            aes.IV.CopyTo(result, 0);
            cipher.CopyTo(result, aes.IV.Length);
            return result;
        }
    }

    public byte[] Decrypt(byte[] data)
    {
        using (var aes = Aes.Create())
        {
            aes.Key = _key;
            int ivLength = aes.BlockSize / 8;
            return aes.DecryptCbc(new ReadOnlySpan<byte>(data, ivLength, data.Length - ivLength), new ReadOnlySpan<byte>(data, 0, ivLength));
        }
    }

    public static byte[] ValueToByteArray<T>(T value)
    {
        return Encoding.UTF8.GetBytes(Convert.ToString(value));
    }

    public static T ValueFromByteArray<T>(byte[] data)
    {
        return (T)Convert.ChangeType(Encoding.UTF8.GetString(data), typeof(T));
    }
}
