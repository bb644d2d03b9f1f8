// Stand-in for TextMesh Pro: text graphics and an input field on the Unity stand-in; <link> tags in the text become textInfo.linkInfo.
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;

namespace TMPro {
    public class TMP_FontAsset : ScriptableObject { }

    public struct TMP_LinkInfo {
        internal string id, text;
        public int linkTextfirstCharacterIndex, linkTextLength;
        public string GetLinkID() { return id; }
        public string GetLinkText() { return text; }
    }

    public class TMP_TextInfo {
        public int characterCount;
        public TMP_LinkInfo[] linkInfo = new TMP_LinkInfo[0];
    }

    public abstract class TMP_Text : MaskableGraphic {
        static readonly Regex Tag = new Regex(@"\G<(/?)([a-z]+)(?:=(?:""([^""]*)""|([^>]*)))?>", RegexOptions.IgnoreCase);
        string _text = "";
        TMP_TextInfo _textInfo;

        public TMP_FontAsset font { get; set; }
        public float fontSizeMax { get; set; } = 72f;

        public virtual string text {
            get { return _text; }
            // textInfo is rebuilt on the first read after text changes, so no ForceMeshUpdate call
            // is needed here as it is in TextMesh Pro.
            set { _text = value ?? ""; _textInfo = null; }
        }

        // Rich-text tags are not shown; a <link> tag records the visible characters it wraps.
        public TMP_TextInfo textInfo {
            get {
                if (_textInfo != null) return _textInfo;
                var visible = new StringBuilder();
                var links = new List<TMP_LinkInfo>();
                TMP_LinkInfo? open = null;
                for (var i = 0; i < _text.Length;) {
                    var m = Tag.Match(_text, i);
                    if (!m.Success) { visible.Append(_text[i++]); continue; }
                    i += m.Length;
                    // Any tag made of letters is hidden here, known or not, while TextMesh Pro
                    // shows unknown tags as plain text.
                    if (!m.Groups[2].Value.Equals("link", StringComparison.OrdinalIgnoreCase)) continue;
                    if (m.Groups[1].Value == "/" && open.HasValue) {
                        var link = open.Value;
                        link.linkTextLength = visible.Length - link.linkTextfirstCharacterIndex;
                        link.text = visible.ToString(link.linkTextfirstCharacterIndex, link.linkTextLength);
                        links.Add(link);
                        open = null;
                    }
                    else if (m.Groups[1].Value == "") {
                        open = new TMP_LinkInfo { id = m.Groups[3].Success ? m.Groups[3].Value : m.Groups[4].Value, linkTextfirstCharacterIndex = visible.Length };
                    }
                }
                return _textInfo = new TMP_TextInfo { characterCount = visible.Length, linkInfo = links.ToArray() };
            }
        }
    }

    public class TextMeshProUGUI : TMP_Text { }

    public class TMP_InputField : Selectable {
        string _text = "";
        /// <summary>
        /// Setting text only stores it here, while TextMesh Pro's input field also updates its text
        /// component and raises onValueChanged.
        /// </summary>
        public string text { get { return _text; } set { _text = value ?? ""; } }
    }

    public static class TMP_TextUtilities {
        const float GlyphWidth = 18f, LineHeight = 36f;

        // No font is rendered: the visible characters are laid out on one line of fixed-width
        // glyphs centred on the text's position, in screen space as on an overlay canvas (the
        // camera is not used).
        public static int FindIntersectingLink(TMP_Text text, Vector3 position, Camera camera) {
            var info = text.textInfo;
            var scale = text.transform.lossyScale;
            var center = text.transform.position;
            float w = info.characterCount * GlyphWidth * scale.x, h = LineHeight * scale.y;
            float left = center.x - w / 2, bottom = center.y - h / 2;
            if (w <= 0 || position.x < left || position.x >= left + w || position.y < bottom || position.y > bottom + h) return -1;
            var index = (int)((position.x - left) / w * info.characterCount);
            for (var i = 0; i < info.linkInfo.Length; i++) {
                var link = info.linkInfo[i];
                if (index >= link.linkTextfirstCharacterIndex && index < link.linkTextfirstCharacterIndex + link.linkTextLength) return i;
            }
            return -1;
        }
    }
}
