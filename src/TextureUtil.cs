/*
 * Builds point-filtered, clamped textures from a flat color array and wraps them as sprites
 * pivoted at their centre, at 100 pixels per unit.
 */
using UnityEngine;


public static class TextureUtil {

    public static Texture2D CreateTexture(Color[] colorMap, int width, int height) {
        Texture2D texture = new Texture2D(width, height);
        texture.filterMode = FilterMode.Point;
        texture.wrapMode = TextureWrapMode.Clamp;
        // colorMap needs width*height colors, laid out row by row from the bottom-left. Apply then
        // uploads them.
        texture.SetPixels(colorMap);
        texture.Apply();
        return texture;
    }

    public static Sprite CreateSprite(Color[] colorMap, int width, int height) {
        Texture2D texture = CreateTexture(colorMap, width, height);
        var sprite = Sprite.Create(texture, new Rect(0.0f, 0.0f, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100.0f);
        return sprite;
    }
}
