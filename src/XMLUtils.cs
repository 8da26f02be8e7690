/*
 * Creates user.xml under Application.dataPath, holding a Root element with one User element and
 * its attributes. It does this only when the file does not already exist, so an existing file is
 * never overwritten or read.
 */
using UnityEngine;
using System.Xml;
using System.IO;

public class XMLUtils : MonoBehaviour
{
	private string _xmlPath;


	// Use this for initialization
	void Start ()
	{
		_xmlPath = Application.dataPath + "/user.xml";
		if (!File.Exists(_xmlPath))
		{
			//不存在文件 创建
			XmlDocument xDoc = new XmlDocument();
			//创建节点
			XmlElement xRoot = xDoc.CreateElement("Root");
			//添加至doc
			xDoc.AppendChild(xRoot);
			//创建子节点
			XmlElement xUser = xDoc.CreateElement("User");
			//设置属性
			xUser.SetAttribute("user_name", "Admin");
			xUser.SetAttribute("user_pass", "<password>");
			xUser.SetAttribute("user_tel", "00000000000");
			xUser.SetAttribute("user_qq", "00000000");
			//添加至父节点
			xRoot.AppendChild(xUser);
			//保存
			xDoc.Save(_xmlPath);
			Debug.Log("xml created successfully");
		}
	}



	// Update is called once per frame
	void Update () {
		
	}
}
