/*
 * Checks that ObjectPoolManager returns files under Bundles as they are and files under Encrypt
 * decrypted with the DES provider it creates, and that loaded resources are cached by folder and
 * name. The test writes its own files under persistentDataPath and encrypts copies with
 * EncryptFile. It reads them back through GetResource and DecryptMemory. The second half covers
 * absent files and a wrong key, which together are expected to raise exactly five engine errors.
 */
using System.IO;
using System.Security.Cryptography;
using System.Text;
using UnityEngine;
using Xunit;

public class ObjectPoolManagerTests
{
    [Fact]
    public void BundlesLoadPlainOrDecryptedAndStayCached()
    {
        TestHost.Fresh();
        // Release comes before InitializeCryptoProvider, so lookups below start without earlier
        // results and cryptoProvider is the one the files are encrypted with.
        ObjectPoolManager.Release();
        ObjectPoolManager.InitializeCryptoProvider();
        DESCryptoServiceProvider des = ObjectPoolManager.cryptoProvider;
        string root = Application.persistentDataPath;
        Directory.CreateDirectory(root + "/Bundles");
        Directory.CreateDirectory(root + "/Encrypt");
        byte[] data = Encoding.ASCII.GetBytes("bundle bytes of the stage");
        File.WriteAllBytes(root + "/Bundles/plain", data);
        File.WriteAllBytes(root + "/Encrypt/raw", Encoding.ASCII.GetBytes("UnityFS raw"));
        ObjectPoolManager.EncryptFile(root + "/Bundles/plain", root + "/Encrypt/secret", des);
        // A ciphertext placed under Bundles is not decrypted on load, so it is decrypted by hand
        // with DecryptMemory further down.
        ObjectPoolManager.EncryptFile(root + "/Bundles/plain", root + "/Bundles/cipher", des);
        Assert.NotEqual(data, File.ReadAllBytes(root + "/Encrypt/secret"));

        var plain = (TextAsset)ObjectPoolManager.GetResource("Bundles", "plain");
        var secret = (TextAsset)ObjectPoolManager.GetResource("Encrypt", "secret");
        Assert.Equal(data, plain.bytes);
        Assert.Equal(data, secret.bytes);
        // Raw bytes under Encrypt come back unchanged rather than being run through the cipher.
        Assert.Equal("UnityFS raw", ((TextAsset)ObjectPoolManager.GetResource("Encrypt", "raw")).text);
        Assert.Equal(data, ObjectPoolManager.DecryptMemory((TextAsset)ObjectPoolManager.GetResource("Bundles", "cipher"), des));
        // Deleting the file after the first load shows the second lookup is served from the cache,
        // returning the very same object.
        File.Delete(root + "/Encrypt/secret");
        Assert.Same(secret, ObjectPoolManager.GetResource("Encrypt", "secret"));
        // Data/data is not written by this test, yet it is expected to resolve to a TextAsset and
        // to be cached like the others.
        var text = ObjectPoolManager.GetResource("Data", "data");
        Assert.IsType<TextAsset>(text);
        Assert.Same(text, ObjectPoolManager.GetResource("Data", "data"));
        Assert.Empty(EngineHost.Errors);

        // An absent file yields null both times, and null is not cached: once the file exists, the
        // same lookup returns it.
        Assert.Null(ObjectPoolManager.GetResource("Encrypt", "missing"));
        Assert.Null(ObjectPoolManager.GetResource("Encrypt", "missing"));
        File.WriteAllBytes(root + "/Encrypt/missing", Encoding.ASCII.GetBytes("UnityFS later"));
        Assert.Equal("UnityFS later", ((TextAsset)ObjectPoolManager.GetResource("Encrypt", "missing")).text);
        // Same IV but a wrong eight-byte key: DecryptFile returns null rather than throwing.
        var wrong = new DESCryptoServiceProvider { Key = Encoding.ASCII.GetBytes("WRONGKEY"), IV = des.IV };
        Assert.Null(ObjectPoolManager.DecryptFile(root + "/Bundles/cipher", wrong));
        // The count was zero after the cached lookups, so all five errors come from the
        // absent-file and wrong-key cases.
        Assert.Equal(5, EngineHost.Errors.Count);
    }
}
