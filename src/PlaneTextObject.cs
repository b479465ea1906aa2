using System.Text;
using UnityEngine;

/// <summary>
/// Plane object that shows a text. With TextAsKey the text is a key of the language pack and the
/// shown text is its item (LocalisationManager.GetItem).
/// </summary>
[System.Serializable]
public class PlaneTextObject : PlaneObjectVisual {

    [SerializeField]
    private string _text = string.Empty;
    [SerializeField]
    private bool _textAsKey;

    public string Text {
        get {
            return _text;
        }
        set {
            _text = value;
        }
    }

    public bool TextAsKey {
        get {
            return _textAsKey;
        }
        set {
            _textAsKey = value;
        }
    }

    /// <summary>
    /// Breaks each line of a text into lines of at most lineLength characters, at spaces.
    /// A word longer than lineLength gets a line of its own. Lines are joined with '\n'.
    /// </summary>
    public static string NewLineFillingAlg(string text, int lineLength) {
        StringBuilder sb = new StringBuilder();
        string[] lines = text.Replace("\r\n", "\n").Split('\n');
        for (int i = 0; i < lines.Length; i++) {
            if (i > 0) {
                sb.Append('\n');
            }
            int lineStart = sb.Length;
            foreach (string word in lines[i].Split(' ')) {
                if (sb.Length > lineStart && sb.Length - lineStart + 1 + word.Length > lineLength) {
                    sb.Append('\n');
                    lineStart = sb.Length;
                } else if (sb.Length > lineStart) {
                    sb.Append(' ');
                }
                sb.Append(word);
            }
        }
        return sb.ToString();
    }
}
