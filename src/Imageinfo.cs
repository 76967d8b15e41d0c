/*
 * XML-serializable point entry with coordinates, audio, info text, an ID and nested follow-up
 * entries.
 */
using System;
using System.Xml.Serialization;


[Serializable]
public class Imageinfo
{
	public float pointx;
	public float pointy;
	public String Audio;
	public String Info;
	public int FurtherID;
	[XmlArray("Next_Imageinfo")]
	[XmlArrayItem("Info")]
    public Imageinfo[] p_info;
}
