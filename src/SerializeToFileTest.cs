/*
 * Checks an XML round trip. Start logs three strings, writes the ArrayList to HT.data under
 * Application.dataPath, reads it back and logs the copy. The four helpers form two pairs, one for
 * files and one for byte arrays, and each is built on XmlSerializer for the declared type T.
 */
using System.Collections;
using UnityEngine;
using System.Xml;
using System.Xml.Serialization;
using System.IO;

public class SerializeToFileTest : MonoBehaviour
{
	ArrayList HT = new ArrayList
	{
		"zero",//0
		"one",//1
		"two"//2
	};

	void Start()
	{
		foreach (var item in HT)
		{
			Debug.Log(item);
		}
		SerializeToFile(HT, Application.dataPath + "/HT.data");

		ArrayList HT2 = DeserializeFromFile<ArrayList>(Application.dataPath + "/HT.data");

		foreach (var item in HT2)
		{
			Debug.Log(item);
		}
	}

	void Update()
	{

	}

	public static void SerializeToFile<T>(T obj, string dataFile)
	{
		// File.Create overwrites any existing file.
		using (FileStream fstream = File.Create(dataFile))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			serializer.Serialize(fstream, obj);
		}
	}

	public static T DeserializeFromFile<T>(string dataFile)
	{
		T obj = default(T);
		// A missing file makes File.OpenRead throw, and nothing here catches the exception.
		using (FileStream fstream = File.OpenRead(dataFile))
		using (XmlReader reader = XmlReader.Create(fstream))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			obj = (T)serializer.Deserialize(reader);
		}
		return obj;
	}

	public static byte[] Serialize<T>(T obj)
	{
		using (MemoryStream mstream = new MemoryStream())
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			serializer.Serialize(mstream, obj);
			// ToArray runs before the stream is disposed, so it returns the full written buffer.
			return mstream.ToArray();
		}
	}

	public static T Deserialize<T>(byte[] serializedObj)
	{
		T obj = default(T);
		using (MemoryStream mstream = new MemoryStream(serializedObj))
		using (XmlReader reader = XmlReader.Create(mstream))
		{
			XmlSerializer serializer = new XmlSerializer(typeof(T));
			obj = (T)serializer.Deserialize(reader);
		}
		return obj;
	}
}
