// Stand-in for the NGUI plug-in (global names): the widgets and tweens that the scripts reach, with no
// drawing. A tween only remembers which way it last played; Localization reads Resources/Localization.txt,
// one row a key and one column a language.
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Font trueTypeFont;
    public override string ToString() { return "UILabel \"" + text + "\" font " + (trueTypeFont ? trueTypeFont.name : "none"); }
}
public class UITexture : MonoBehaviour
{
    public Texture mainTexture;
    public override string ToString() { return "UITexture " + (mainTexture ? mainTexture.name : "none"); }
}
public class UI2DSprite : MonoBehaviour
{
    public Sprite sprite2D;
    public override string ToString() { return "UI2DSprite " + (sprite2D ? sprite2D.name : "none"); }
}
public class UIScrollBar : MonoBehaviour
{
    float current;
    public float value { get { return current; } set { current = Math.Clamp(value, 0f, 1f); } }
    public override string ToString() { return "UIScrollBar " + current.ToString("F2"); }
}

public class UITweener : MonoBehaviour
{
    public string played = "not played";
    public void PlayForward() { played = "forward"; }
    public void PlayReverse() { played = "reverse"; }
    public override string ToString() { return GetType().Name + " " + played; }
}
public class TweenPosition : UITweener { }
public class TweenColor : UITweener { }
public class TweenAlpha : UITweener { }
public class TweenRotation : UITweener { }

public static class Localization
{
    public static string language = "English";
    static string[] languages;
    static Dictionary<string, string[]> rows;

    /// <summary>The key's text in the current language, or the key where the file has none.</summary>
    public static string Get(string key)
    {
        if (rows == null)
        {
            rows = new Dictionary<string, string[]>();
            foreach (string line in Resources.Load<TextAsset>("Localization").text.Split('\n'))
            {
                string[] cells = line.TrimEnd('\r').Split(',');
                if (languages == null) languages = cells;
                else rows[cells[0]] = cells;
            }
        }
        string[] row;
        int column = Array.IndexOf(languages, language);
        return key != null && rows.TryGetValue(key, out row) && column > 0 && column < row.Length ? row[column] : key;
    }
}
