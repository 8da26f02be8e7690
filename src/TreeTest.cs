/*
 * Checks text encodings and provides Base64 helpers. Start decodes one byte array as ASCII and
 * another as UTF-16 little-endian, re-encodes both and logs the two strings.
 */
using System;
using System.IO;
using UnityEngine;
using System.Text;

public class TreeTest : MonoBehaviour {

	// Use this for initialization
	void Start ()
    {
        byte[] ary = {128, 0x53, 0x6F, 0x75, 0x72, 0x63, 0x65, 0x20, 0x53, 0x74, 0x72, 0x69, 0x6E, 0x67, 128 };
        // ASCII decoding turns each byte above 127, such as the leading and trailing 128, into
        // '?', so ary1 does not match ary.
        string str = Encoding.ASCII.GetString(ary);
        byte[] ary1 = Encoding.ASCII.GetBytes(str);

        byte[] ary2 = { 128, 00,0x53, 00,0x6F, 00,0x75, 00,0x72, 00,0x63, 00,0x65, 00,0x20,00, 0x53, 00,0x74, 00,0x72,00, 0x69, 00, 0x6E,00, 0x67, 00,128 ,00};
        // Encoding.Unicode reads the bytes in pairs, low byte first, so the array needs an even
        // length; 128 followed by 0 forms one code unit.
        string str2 = Encoding.Unicode.GetString(ary2);
        byte[] ary3 = Encoding.Unicode.GetBytes(str2);

        Debug.Log("ascii:" + str +"  unicode:"+str2);
    }
	
	// Update is called once per frame
	void Update () {
		
	}

    //字节数组到java的base64类型，或者将base64转文本编码格式  

    public static string Base64EncodeBytes(byte[] inputBytes)
    {

        return Convert.ToBase64String(inputBytes);
    }
    //静态bianyuanbase'64解码函数  
    public static byte[] Base64DecodeString(string inputStr)
    {
        return Convert.FromBase64String(inputStr);
    }


    //文件转base64字符串  
    public static string EncodeBitmapToString(string bitmapFilePath)
    {
        byte[] b = null;
        //打开图片文件  
        FileStream myFileStream=new FileStream(bitmapFilePath,FileMode.Open,FileAccess.Read);

        // Disposing the BinaryReader also closes the file stream; the bytes are read one at a time
        // up to the stream's length.
        using (BinaryReader myBinaryReader = new BinaryReader(myFileStream))
        {
            //存储文件大小  
            b = new byte[myBinaryReader.BaseStream.Length];

            //读取图片文件  
            for (int i = 0; i < myBinaryReader.BaseStream.Length; i++)
            {
                b[i] = myBinaryReader.ReadByte();
            }

            return Base64EncodeBytes(b);
        }
    }
}
