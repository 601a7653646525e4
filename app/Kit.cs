/*
 * Every object the builders make goes through these helpers, so names, parenting and defaults are
 * set in one place. World objects come from Go and Sr. UI elements build on Ui, which gives a
 * RectTransform, then Img, then Text or one of the two button kinds. Clips is shared state: Clip
 * fills it on first request, and GameSceneBuilder reads it at the end to hand every clip to Sound.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace App
{
    // What the Unity editor would hold for the scenes: blank placeholder art and sound, and the
    // plain ways the builders make world objects and UI.
    public static class Kit
    {
        public static readonly Dictionary<string, AudioClip> Clips = new Dictionary<string, AudioClip>();

        /// <summary>
        /// Makes a blank texture of w by h pixels, with the pivot in the centre and 100 pixels per
        /// unit, so the default 100 by 100 sprite is one world unit square.
        /// </summary>
        public static Sprite Sprite(string name, int w = 100, int h = 100)
        {
            var sprite = UnityEngine.Sprite.Create(new Texture2D(w, h), new Rect(0, 0, w, h), new Vector2(0.5f, 0.5f), 100);
            sprite.name = name;
            return sprite;
        }

        /// <summary>
        /// Names run from name_0 to name_{count-1}; a count of 0 gives an empty array.
        /// </summary>
        public static Sprite[] Frames(string name, int count)
        {
            var frames = new Sprite[count];
            for (int i = 0; i < count; i++) frames[i] = Sprite(name + "_" + i);
            return frames;
        }

        /// <summary>
        /// Same name, same clip: the first call creates and stores it and later calls return the
        /// stored one, so every builder asking for one name shares a single clip.
        /// </summary>
        public static AudioClip Clip(string name)
        {
            if (!Clips.TryGetValue(name, out AudioClip clip))
                Clips[name] = clip = new AudioClip { name = name, length = 1 };
            return clip;
        }

        public static Shader Shader(string name) => UnityEngine.Shader.Find(name);

        /// <summary>
        /// SetParent with worldPositionStays false keeps local values, so x, y and z are local to
        /// the parent, or world coordinates when there is none.
        /// </summary>
        public static GameObject Go(string name, Transform parent = null, float x = 0, float y = 0, float z = 0)
        {
            var go = new GameObject(name);
            if (parent != null) go.transform.SetParent(parent, false);
            go.transform.localPosition = new Vector3(x, y, z);
            return go;
        }

        public static SpriteRenderer Sr(string name, Transform parent, float x, float y, Sprite sprite = null)
        {
            var sr = Go(name, parent, x, y).AddComponent<SpriteRenderer>();
            // With no sprite given, a blank one named after the object is made.
            sr.sprite = sprite ?? Sprite(name);
            return sr;
        }

        /// <summary>
        /// anchoredPosition is measured from the anchors, which a new RectTransform puts at the
        /// parent's centre, so x and y are offsets from that centre and w, h the size.
        /// </summary>
        public static GameObject Ui(string name, Transform parent, float x, float y, float w, float h)
        {
            var go = new GameObject(name, typeof(RectTransform));
            if (parent != null) go.transform.SetParent(parent, false);
            var rt = (RectTransform)go.transform;
            rt.anchoredPosition = new Vector2(x, y);
            rt.sizeDelta = new Vector2(w, h);
            return go;
        }

        /// <summary>
        /// raycast defaults to true, so plain images block touches; callers pass false for overlays
        /// and icons.
        /// </summary>
        public static Image Img(string name, Transform parent, float x, float y, float w, float h, Color? color = null, bool raycast = true)
        {
            var img = Ui(name, parent, x, y, w, h).AddComponent<Image>();
            img.sprite = Sprite(name);
            img.color = color ?? Color.white;
            img.raycastTarget = raycast;
            return img;
        }

        public static TextMeshProUGUI Text(string name, Transform parent, float x, float y, string text = "", float w = 400, float h = 60)
        {
            var t = Ui(name, parent, x, y, w, h).AddComponent<TextMeshProUGUI>();
            t.text = text;
            // Text never catches touches, so labels on buttons leave clicks to the button image
            // below.
            t.raycastTarget = false;
            return t;
        }

        public static ZButton Button(string name, Transform parent, float x, float y, float w, float h, string label = null)
        {
            var button = Img(name, parent, x, y, w, h).gameObject.AddComponent<ZButton>();
            if (label != null) Text(name + "Label", button.transform, 0, 0, label, w, h);
            return button;
        }

        /// <summary>
        /// Same layout as Button but with Unity's Button, whose target graphic is pointed at the
        /// image so its tint applies there.
        /// </summary>
        public static Button UButton(string name, Transform parent, float x, float y, float w, float h, string label = null)
        {
            var img = Img(name, parent, x, y, w, h);
            var button = img.gameObject.AddComponent<Button>();
            button.targetGraphic = img;
            if (label != null) Text(name + "Label", button.transform, 0, 0, label, w, h);
            return button;
        }

        public static PanelAni Ani(GameObject go, float hideY)
        {
            // Reads the current anchoredPosition, so the object must already be placed; the hidden
            // position keeps x and changes only y.
            var ani = go.AddComponent<PanelAni>();
            ani.m_HidePos = new Vector2(((RectTransform)go.transform).anchoredPosition.x, hideY);
            ani.m_MoveSpeed = 10;
            ani.m_MinSpeed = 2000;
            ani.m_Se = Clip("PanelSe");
            return ani;
        }

        // A dialog line in its box; the panel hides and shows the box.
        public static DialogText Dialog(string name, Transform parent, float y, string text)
        {
            var box = Img(name + "Box", parent, 0, y, 680, 120, new Color(0, 0, 0, 0.6f), false);
            var t = Text(name, box.transform, 0, 0, string.Empty, 660, 100);
            var dialog = t.gameObject.AddComponent<DialogText>();
            dialog.m_Text = text;
            dialog.m_Delay = 0.02f;
            dialog.m_AlphaDuration = 0.3f;
            return dialog;
        }

        public static Gradient Gradient(Color from, Color to)
        {
            // Two keys, at times 0 and 1, with alpha taken from each colour's own a.
            var g = new Gradient();
            g.SetKeys(new[] { new GradientColorKey(from, 0), new GradientColorKey(to, 1) },
                new[] { new GradientAlphaKey(from.a, 0), new GradientAlphaKey(to.a, 1) });
            return g;
        }
    }
}
