/*
 * On each new touch it loads the language already held in ltype, since both branches keep ltype
 * unchanged. It then refills every button and label TextMesh from entry group 0.
 */
using UnityEngine;
using System.Xml.Serialization;

public class xmlteste2 : MonoBehaviour
{
    public TextMesh[] botoes;
    public TextMesh[] labels;
    public XmlMan.Lang ltype;

    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        if (Input.touches.Length > 0)
        {
            if (Input.touches[0].phase == TouchPhase.Began)
            {
                if (ltype == XmlMan.Lang.pt)
                {
                    XmlMan.LoadLang(XmlMan.Lang.pt);
                    ltype = XmlMan.Lang.pt;
                }
                else
                {
                    XmlMan.LoadLang(XmlMan.Lang.en);
                    ltype = XmlMan.Lang.en;
                }

                // Entry i of group 0 goes to botoes[i], and labels are filled the same way through
                // LoadLabel.
                for (int i = 0; i < botoes.Length; i++)
                {
                    botoes[i].text = XmlMan.LoadButton(0, i);
                }

                for (int i = 0; i < labels.Length; i++)
                {
                    labels[i].text = XmlMan.LoadLabel(0, i);
                }
            }
        }
    }
    
}
