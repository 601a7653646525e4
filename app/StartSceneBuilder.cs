/*
 * Builds StartScene from code. It makes a camera on a rig at z -10 and a camera-space canvas
 * holding a title block and a pulsing start text. A StartScene component gets that text and its
 * two messages, and a factory holds the fade prefabs. Fades is public so that Prefabs can put the
 * same kind of fades into GameScene's list.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace App
{
    // StartScene: the title text, the fades, and the StartScene state that loads GameScene.
    public static class StartSceneBuilder
    {
        public static void Build()
        {
            Camera cam = Camera();
            Transform canvas = Canvas(cam);
            Kit.Img("Title", canvas, 0, 200, 600, 200, new Color(0.2f, 0.2f, 0.4f), false);
            TextMeshProUGUI text = Kit.Text("StartText", canvas, 0, -300);
            var ca = text.gameObject.AddComponent<TextProColorAnim>();
            ca.m_Text = text;
            ca.m_Duration = 1;
            // The text colour runs over the gradient from opaque white to white at 0.3 alpha, 1 s
            // per cycle, with Mirror as the play type.
            ca.m_Type = ColorAnim.PlayType.Mirror;
            ca.m_Gradient = Kit.Gradient(Color.white, new Color(1, 1, 1, 0.3f));

            var start = Kit.Go("StartScene").AddComponent<StartScene>();
            start.m_Text = text;
            start.m_TouchToStart = "Touch to start";
            start.m_Loading = "Loading...";

            var factory = Kit.Go("Factory").AddComponent<ZFactory<GameObject>>();
            // Builds new fade prefabs for this factory.
            factory.m_Objects = Fades();
        }

        public static Camera Camera()
        {
            var rig = Kit.Go("CameraRig", null, 0, 0, -10);
            var cam = Kit.Go("Main Camera", rig.transform).AddComponent<Camera>();
            cam.tag = "MainCamera";
            // An orthographic size is half the view height, so 12.8 world units are visible
            // vertically.
            cam.orthographicSize = 6.4f;
            return cam;
        }

        public static Transform Canvas(Camera cam)
        {
            var go = new GameObject("Canvas", typeof(RectTransform));
            var canvas = go.AddComponent<Canvas>();
            canvas.renderMode = RenderMode.ScreenSpaceCamera;
            canvas.worldCamera = cam;
            go.AddComponent<GraphicRaycaster>();
            return go.transform;
        }

        public static GameObject[] Fades()
        {
            return new[] { Fade("BlackFade", Color.black), Fade("WhiteFade", Color.white) };
        }

        static GameObject Fade(string name, Color color)
        {
            // The image is sized to the screen as it is when the prefab is built.
            var img = Kit.Img(name, null, 0, 0, Screen.width, Screen.height, color, false);
            // Color is a struct, so this changes only the local copy, which is then assigned to
            // the image as fully clear.
            color.a = 0;
            img.color = color;
            // The fade starts clear and hidden; ImageFade enables it when a fade plays.
            img.enabled = false;
            img.gameObject.AddComponent<ImageFade>().m_Image = img;
            return Host.MakePrefab(img.gameObject);
        }
    }
}
