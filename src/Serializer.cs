/*
 * Converts objects to and from BinaryFormatter bytes, with an optional Base64 string form.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Runtime.Serialization.Formatters.Binary; 
/// <summary>
/// This class serializes an object to a binary format, optionally as a Base64 string.
/// </summary>
public class Serializer
{
	public Serializer()
	{

	}	

    // 오브젝트를 문자열로 시리얼라이즈
    public static string ObjectToStringSerialize(object obj)
    {
        //생성할 데이터를 메모리버퍼에 우선 binary 형태로 올려서 그것을 string화
        string sendString = "";

        using (MemoryStream fs = new MemoryStream())
        {
            BinaryFormatter binformatter = new BinaryFormatter();
            // Every type in the object graph must be marked Serializable, or BinaryFormatter
            // throws.
            binformatter.Serialize(fs, obj);
            fs.Flush();
            fs.Position = 0;
            // ToArray copies the whole buffer whatever the position, so the Flush and rewind are
            // not needed for the result.
            sendString = System.Convert.ToBase64String(fs.ToArray());
        }

        return sendString;
    }

    // 오브젝트를 바이트 배열로 시리얼라이즈
    public static byte[] ObjectToByteArraySerialize(object obj)
    {
        byte[] byteDatas = null;

        using (MemoryStream fs = new MemoryStream())
        {
            BinaryFormatter binformatter = new BinaryFormatter();
            binformatter.Serialize(fs, obj);
            fs.Flush();
            fs.Position = 0;
            byteDatas = fs.ToArray();
        }

        return byteDatas;
    }


    public static T Deserialize<T>(string base64Text)
    {
        // A null or empty string returns default(T) rather than throwing.
        if (!string.IsNullOrEmpty(base64Text))
        {
            var byteDatas = System.Convert.FromBase64String(base64Text);
            using (MemoryStream fs = new MemoryStream(byteDatas))
            {
                BinaryFormatter binformatter = new BinaryFormatter();
                fs.Seek(0, SeekOrigin.Begin);

                // Throws InvalidCastException when the stored object is not a T.
                return (T)binformatter.Deserialize(fs);
            }
        }
        else
            return default(T);
    }

    /// <summary>
    /// Unlike the string overload, this one does no empty check, so a null array throws when the
    /// stream is built.
    /// </summary>
    public static T Deserialize<T>(byte[] byteData)
    {
        using (MemoryStream fs = new MemoryStream(byteData))
        {
            BinaryFormatter binformatter = new BinaryFormatter();
            fs.Seek(0, SeekOrigin.Begin);

            return (T)binformatter.Deserialize(fs);
        }
    }



}
