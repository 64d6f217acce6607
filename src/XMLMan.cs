/*
 * Loads a language-specific XML text asset into one static XmlMan and serves window strings from
 * it. LoadLang must run before any other accessor, since each one reads the static xman. Windows
 * and their items are found by array position, not by their id attributes.
 */
using UnityEngine;
using System.IO;
using System.Xml; 
using System.Xml.Serialization;

/// <summary>
/// One window element. Each string array holds the text of the matching child items, and an absent
/// element leaves its array null.
/// </summary>
public class Window
{
  [XmlAttribute("id")]
  public int id { get; set; }

  [XmlArray("buttons")]
  [XmlArrayItem("button")]
  public string[] buttons { get; set;}

  [XmlArray("labels")]
  [XmlArrayItem("label")]
  public string[] labels { get; set;}

  [XmlArray("gameInfos")]
  [XmlArrayItem("gameInfo")]
  public string[] gameInfo { get; set;}

  [XmlElement("hint")]
  public string hint { get; set;}
  
}

public class Button
{
  [XmlAttribute("id")]
  public int id { get; set; }

	[XmlText]
	public string text { get; set; }

}

public class Hint
{
	[XmlText]
	public string text { get; set; }

}

public class Label
{
  [XmlAttribute("id")]
  public int id { get; set; }

	[XmlText]
	public string text { get; set; }

}

public class GameInfo
{
  [XmlAttribute("id")]
  public int id { get; set; }

	[XmlText]
	public string text { get; set; }

}

[XmlRoot("root")]
public class XmlMan
{

	//External Variables
	public static XmlMan xman;

	public enum Lang{
		en,
		pt,
    es
	};

	#region LOAD_XML

  [XmlElement("window")]
	public Window[] windows { get; set; }

	public static void LoadLang(Lang lang){

    string name;
    // Portuguese loads its own asset. English and every other value, es included, load the English
    // one.
    if(lang == Lang.en)
    {
      name = "xmtestEn";
    }
    else if(lang == Lang.pt)
    {
      name = "xmtest";
    }
    else
    {
      name = "xmtestEn";
    }

		TextAsset textAsset = Resources.Load (name) as TextAsset;
		XmlSerializer serializer = new XmlSerializer(typeof(XmlMan));
		TextReader reader =  new StringReader(textAsset.text);
		xman = serializer.Deserialize(reader) as XmlMan;
		// The text is already held by the deserialized object, so the asset can be unloaded.
		Resources.UnloadAsset (textAsset);
    // Strips tab characters from buttons and labels once, at load. Hints are stripped on each
    // LoadHint call, and gameInfo entries are returned as stored.
    for(int i=0; i<xman.windows.Length; i++)
    {
      if(xman.windows[i].buttons != null)
      {
        for(int j=0; j<xman.windows[i].buttons.Length; j++)
        {
          xman.windows[i].buttons[j] = xman.windows[i].buttons[j].Replace('\t'.ToString(), string.Empty);
        }
      }

      if(xman.windows[i].labels != null)
      {
        for(int j=0; j<xman.windows[i].labels.Length; j++)
        {
          xman.windows[i].labels[j] = xman.windows[i].labels[j].Replace('\t'.ToString(), string.Empty);
        }
      }
    }
	}

  public static string LoadHint(int idWindow)
  {
    // A window without a hint element yields an empty string.
    if(xman.windows[idWindow].hint != null)
    {
      return xman.windows[idWindow].hint.Replace('\t'.ToString(), string.Empty);
    }
    else
    {
      return string.Empty;
    }
  }

  public static string LoadButton(int idWindow, int idButton)
  {
    return xman.windows [idWindow].buttons [idButton];
  }
  
  public static string LoadLabel(int idWindow, int idLabel)
  {
    return xman.windows [idWindow].labels [idLabel];
  }
  
  public static string LoadGameInfo(int idWindow, int idGameInfo)
  {
    return xman.windows [idWindow].gameInfo [idGameInfo];
  }

  public static Window LoadWindow(int idWindow)
  {
    return xman.windows [idWindow];
  }
	#endregion

}
