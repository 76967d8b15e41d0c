/*
 * XML-serializable image record holding name, audio, size, point entries and nested child images.
 */
using System;
using System.Xml.Serialization;

[Serializable]
public class Image
{
	public String ImgName;
	public String Audio;
	public int ID;
	public float width;
	public float height;
	[XmlArray("Points")]
	[XmlArrayItem("Peak")]
	public Imageinfo[] Points;
	[XmlArray("IMGInfo")]
	[XmlArrayItem("IMG")]
	public Image[] p_info;
}
