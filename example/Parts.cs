/*
 * Builds placeholder UI objects for the scene builders. Every maker starts from Obj, which creates
 * an object with a RectTransform, parents it, places it and sets its active flag. The other makers
 * add components to that result: Img adds an Image with a blank sprite named after the object, and
 * Btn adds a Button to an Img. Dialogue nests an image under a hidden panel, Points lays out
 * objects from flat coordinate pairs, and Clips fills a component's clip fields by reflection.
 */
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

/// <summary>
/// Small makers for the scene builders: objects, images, texts, buttons and placeholder art.
/// </summary>
public static class Parts
{
    public static GameObject Obj(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        GameObject go = new GameObject(name, typeof(RectTransform));
        if (parent != null) go.transform.SetParent(parent.transform);
        // This runs after parenting and sets localPosition, so x and y are measured from the
        // parent rather than from the world.
        go.transform.localPosition = new Vector3(x, y, 0);
        go.SetActive(active);
        return go;
    }

    public static Image Img(string name, GameObject parent, float x = 0, float y = 0, bool active = true)
    {
        Image image = Obj(name, parent, x, y, active).AddComponent<Image>();
        image.sprite = Art(name);
        return image;
    }

    public static Text Label(string name, GameObject parent, string text = "")
    {
        Text label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    public static Button Btn(string name, GameObject parent, UnityAction onClick, float x = 0, float y = 0, bool active = true)
    {
        Button button = Img(name, parent, x, y, active).gameObject.AddComponent<Button>();
        if (onClick != null) button.onClick.AddListener(onClick);
        return button;
    }

    /// <summary>A dialogue under its own hidden panel, as the scripts open them through the parent.</summary>
    public static GameObject Dialogue(string name, GameObject parent, float scale, bool active = true)
    {
        // The panel is named by removing every "Dialogue" from the name, so "ShopDialogue" gives
        // "ShopPanel". The panel always starts inactive, so the dialogue stays hidden whatever its
        // own flag until the panel is activated.
        GameObject dialogue = Img(name, Obj(name.Replace("Dialogue", "") + "Panel", parent, 0, 0, false), 0, 0, active).gameObject;
        dialogue.transform.localScale = new Vector3(scale, scale, scale);
        return dialogue;
    }

    /// <summary>A blank placeholder sprite.</summary>
    public static Sprite Art(string name)
    {
        return new Sprite(name);
    }

    public static Sprite[] Arts(string name, int count)
    {
        Sprite[] sprites = new Sprite[count];
        // Each name is the base name followed by its index: Arts("Coin", 3) gives Coin0, Coin1 and
        // Coin2. A count of 0 gives an empty array.
        for (int i = 0; i < count; i++) sprites[i] = Art(name + i);
        return sprites;
    }

    /// <summary>A silent placeholder clip in every clip field and array of the component.</summary>
    public static void Clips(object component)
    {
        // GetFields with no binding flags returns only public fields. Only exact AudioClip or
        // AudioClip[] types match, so private fields and other collection types are left as they
        // are.
        foreach (FieldInfo field in component.GetType().GetFields())
        {
            if (field.FieldType == typeof(AudioClip)) field.SetValue(component, new AudioClip(field.Name));
            if (field.FieldType == typeof(AudioClip[])) field.SetValue(component, new[] { new AudioClip(field.Name + "0"), new AudioClip(field.Name + "1") });
        }
    }

    public static GameObject[] Points(string name, GameObject parent, params float[] xy)
    {
        // Values pair up as x, y. Integer division drops an odd trailing value, so five values
        // give two points.
        GameObject[] points = new GameObject[xy.Length / 2];
        for (int i = 0; i < points.Length; i++) points[i] = Obj(name + i, parent, xy[2 * i], xy[2 * i + 1]);
        return points;
    }

    public static Transform[] Transforms(GameObject[] points)
    {
        return Array.ConvertAll(points, p => p.transform);
    }
}
