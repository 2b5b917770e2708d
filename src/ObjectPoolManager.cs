using UnityEngine;
using System.IO;
using System.Text;
#if UNITY_EDITOR
using UnityEditor;
#endif
using System.Collections.Generic;
using System.Security.Cryptography;

/// <summary>
/// 모든 리소스와 Instance 관리.
/// </summary>
public class ObjectPoolManager : MonoBehaviour
{
    private static Dictionary<string, UnityEngine.Object> resourcePoolDatabase = new Dictionary<string, UnityEngine.Object>(); // 리소스에 접근하기 위한 Dictionary

    ///<summary>
    /// 모든 리소스 데이터 초기화
    ///</summary>
    public static void Release()
    {
        resourcePoolDatabase.Clear();
    }

    ///<summary>
    /// 오브젝트 풀링으로 된 리소스를 호출
    /// @path: 에셋 경로
    /// @fileName: 에셋 이름
    /// @fileType: 에셋 타입
    ///</summary>
    public static UnityEngine.Object GetResource(string path, string fileName, FileType fileType = FileType.prefab)        // 자주 할당되는 에셋들 캐싱
    {
        UnityEngine.Object targetObject = null;
        resourcePoolDatabase.TryGetValue(path + "/" + fileName, out targetObject);

        if (null == targetObject)
        {
            targetObject = ResourceLoad(path + "/" + fileName, fileType);
            resourcePoolDatabase[path + "/" + fileName] = targetObject;
        }

        return targetObject;
    }

    ///<summary>
    /// Resource을 불러들인다.
    /// @filePath:Resorces 폴더 이하 트리 경로
    ///</summary>
    private static UnityEngine.Object ResourceLoad(string filePath, FileType fileTypeforLoadEditor = FileType.prefab)
    {
        UnityEngine.Object targetObject = null;

        targetObject = Resources.Load(filePath);

        if (null != targetObject)
            return targetObject;
        else
        {
            string fileFullPath = ResourcePath.PatchFileFullPathFromDisk + "/";

            byte[] modyfiedByteArr;

            if (Common.IsEncryptDir(fileFullPath + filePath))
                modyfiedByteArr = DecryptFile(fileFullPath + filePath, cryptoProvider);
            else
            {
                FileStream fs = File.Open(fileFullPath + filePath, FileMode.Open);
                BinaryReader br = new BinaryReader(fs);
                modyfiedByteArr = br.ReadBytes((int)fs.Length);
                br.Close();
                fs.Close();
            }

            if (null == modyfiedByteArr)
            {
                Debug.LogError("Load fail assetbundle-file. : " + filePath);
                return null;
            }

            AssetBundle assetBaundle = AssetBundle.LoadFromMemory(modyfiedByteArr);

            if (null != assetBaundle)
            {
                targetObject = assetBaundle.mainAsset;
                assetBaundle.Unload(false);
                Debug.Log("AssetBundle " + fileFullPath + filePath);
            }
            else
            {
                Debug.LogError("Not found resource. : " + filePath);
            }
        }
        return targetObject;
    }

    private static readonly string SECRET_KEY = "CHANGEME";

    public static void InitializeCryptoProvider()
    {
        if (cryptoProvider != null)
            return;

        cryptoProvider = new DESCryptoServiceProvider();
        cryptoProvider.Key = Encoding.ASCII.GetBytes(SECRET_KEY);
        cryptoProvider.IV = Encoding.ASCII.GetBytes(SECRET_KEY);   //Initial Vector 
    }

    public static void EncryptFile(string targetFilePath, string cryptoFilePath, SymmetricAlgorithm key)
    {
        if (!File.Exists(targetFilePath))
        {
            Debug.LogError("Not found file." + targetFilePath);
            return;
        }

        using FileStream targetFile = File.Open(targetFilePath, FileMode.Open); //타겟 파일 
        using BinaryReader br = new BinaryReader(targetFile);

        using FileStream cryptoFile = File.Open(cryptoFilePath, FileMode.Create, FileAccess.Write); //결과(암호화)파일 

        using CryptoStream cs = new CryptoStream(cryptoFile, key.CreateEncryptor(), CryptoStreamMode.Write); //타겟을 암호화할 Stream 
        using BinaryWriter bw = new BinaryWriter(cs);
        bw.Write(br.ReadBytes((int)targetFile.Length));

        bw.Close();
        cs.Close();
        cryptoFile.Close();
        br.Close();
        targetFile.Close();
    }

    public static byte[] DecryptFile(string cryptoFilePath, SymmetricAlgorithm key)
    {
        if (!File.Exists(cryptoFilePath))
        {
            Debug.LogError("Not found file." + cryptoFilePath);
            return null;
        }

        using (FileStream cryptoFile = File.Open(cryptoFilePath, FileMode.Open, FileAccess.Read))
        {
            using (BinaryReader br = new BinaryReader(cryptoFile))
            {
                try
                {
                    byte[] orgFileHeader = new byte[16];
                    orgFileHeader = br.ReadBytes(5); // UnityEngine.AssetBundle 이거 5바이트

                    #region 이거 사제

                    if ("Unity".IndexOf(Encoding.UTF8.GetString(orgFileHeader).Substring(0, 5)) != -1)
                    {
                        br.BaseStream.Seek(0, SeekOrigin.Begin);
                        byte[] oriFileArry = br.ReadBytes((int)cryptoFile.Length);

                        br.Close();
                        cryptoFile.Close();

                        return oriFileArry;
                    }

                    #endregion 이거 사제
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("Error LoadFile] " + ex.ToString());
                }
                finally
                {
                    br.Close();
                    cryptoFile.Close();
                }
            }
        }

        using (FileStream cryptoFile = File.Open(cryptoFilePath, FileMode.Open))
        {
            using (CryptoStream cs = new CryptoStream(cryptoFile, key.CreateDecryptor(), CryptoStreamMode.Read))
            {
                using (BinaryReader br = new BinaryReader(cs))
                {
                    try
                    {
                        return br.ReadBytes((int)cryptoFile.Length);
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError("Error DecryptFile] " + ex.ToString());
                    }
                    finally
                    {
                        br.Close();
                        cs.Close();
                        cryptoFile.Close();
                    }
                }
            }
        }
        return null;
    }

    public static byte[] DecryptMemory(TextAsset targetObject, SymmetricAlgorithm key)
    {
        using (MemoryStream cryptoFile = new MemoryStream(targetObject.bytes))
        {
            using (BinaryReader br = new BinaryReader(cryptoFile))
            {
                try
                {
                    byte[] orgFileHeader = new byte[16];
                    orgFileHeader = br.ReadBytes(5); // UnityEngine.AssetBundle 이거 5바이트

                    #region 이거 사제

                    if ("Unity".IndexOf(Encoding.UTF8.GetString(orgFileHeader).Substring(0, 5)) != -1)
                    {
                        br.BaseStream.Seek(0, SeekOrigin.Begin);
                        byte[] oriFileArry = br.ReadBytes((int)cryptoFile.Length);

                        br.Close();
                        cryptoFile.Close();

                        return oriFileArry;
                    }

                    #endregion 이거 사제
                }
                catch (System.Exception ex)
                {
                    Debug.LogError("Error LoadFile] " + ex.ToString());
                }
                finally
                {
                    br.Close();
                    cryptoFile.Close();
                }
            }
        }

        using (MemoryStream cryptoFile = new MemoryStream(targetObject.bytes))
        {
            using (CryptoStream cs = new CryptoStream(cryptoFile, key.CreateDecryptor(), CryptoStreamMode.Read))
            {
                using (BinaryReader br = new BinaryReader(cs))
                {
                    try
                    {
                        return br.ReadBytes((int)cryptoFile.Length);
                    }
                    catch (System.Exception ex)
                    {
                        Debug.LogError("Error DecryptFile] " + ex.ToString());
                    }
                    finally
                    {
                        br.Close();
                        cs.Close();
                        cryptoFile.Close();
                    }
                }
            }
        }
        return null;
    }

    public static DESCryptoServiceProvider cryptoProvider = null;
}
