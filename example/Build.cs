// What a scene file holds, written as code: objects, their components and the values set on them.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;

internal static class Build
{
    /// <summary>
    /// Cache of made sprites by name, so each name gets one sprite however often it is asked for.
    /// </summary>
    private static readonly Dictionary<string, Sprite> s_dicArt = new Dictionary<string, Sprite>();

    // blank placeholder art, named as the code names it, with its JP_ variant
    internal static Sprite Art(string name)
    {
        Sprite sprite;
        // A name is stored before its JP_ variant is made: Art("Ui_x") makes "Ui_x" and "JP_Ui_x",
        // while a JP_ name makes no further variant.
        if (!s_dicArt.TryGetValue(name, out sprite))
        {
            sprite = s_dicArt[name] = Host.MakeSprite(name);
            if (!name.StartsWith("JP_")) Art("JP_" + name);
        }
        return sprite;
    }

    internal static TextAsset Asset(string path)
    {
        // Reads the whole text of a file under Application.dataPath; File.ReadAllText throws if
        // the file is missing.
        return new TextAsset(File.ReadAllText(Path.Combine(Application.dataPath, path)));
    }

    internal static GameObject Go(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        // worldPositionStays false keeps the local position, rotation and scale as set, instead of
        // adjusting them to the parent.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        return go;
    }

    internal static GameObject At(this GameObject go, float x, float y)
    {
        // Returns the same object so that calls chain, as in Go(...).At(0, 200).
        go.transform.localPosition = new Vector3(x, y, 0);
        return go;
    }

    internal static GameObject Off(this GameObject go)
    {
        go.SetActive(false);
        return go;
    }

    internal static T Get<T>(this GameObject go) where T : Component
    {
        // GetComponent gives null when the object lacks T.
        return go.GetComponent<T>();
    }

    // NGUI
    internal static GameObject Sprite(string name, GameObject parent, string spriteName)
    {
        GameObject go = Go(name, parent, typeof(UISprite));
        // NGUI sprites take only a sprite name; unlike Image, this does not call Art.
        go.Get<UISprite>().spriteName = spriteName;
        return go;
    }

    internal static GameObject NButton(string name, GameObject parent, string spriteName)
    {
        GameObject go = Sprite(name, parent, spriteName);
        UIImageButton button = go.AddComponent<UIImageButton>();
        button.target = go.Get<UISprite>();
        // All three states use one sprite, so the button's look does not change on hover or press.
        button.normalSprite = button.hoverSprite = button.pressedSprite = spriteName;
        return go;
    }

    internal static GameObject Label(string name, GameObject parent, string text)
    {
        GameObject go = Go(name, parent, typeof(UILabel));
        go.Get<UILabel>().text = text;
        return go;
    }

    // UGUI
    internal static GameObject Image(string name, GameObject parent, string spriteName)
    {
        // UGUI objects get a RectTransform as well as their graphic.
        GameObject go = Go(name, parent, typeof(RectTransform), typeof(Image));
        // The sprite comes from Art, so the placeholder and its JP_ variant both exist.
        go.Get<Image>().sprite = Art(spriteName);
        return go;
    }

    internal static GameObject Button(string name, GameObject parent, string spriteName, Action onClick)
    {
        GameObject go = Image(name, parent, spriteName);
        Button button = go.AddComponent<Button>();
        button.image = go.Get<Image>();
        // onClick runs the given action each time the button is clicked.
        button.onClick.AddListener(onClick);
        return go;
    }

    internal static GameObject Text(string name, GameObject parent, string text)
    {
        GameObject go = Go(name, parent, typeof(RectTransform), typeof(Text));
        go.Get<Text>().text = text;
        return go;
    }

    internal static AudioSource Sound(string name, GameObject parent)
    {
        return Go(name, parent, typeof(AudioSource)).Get<AudioSource>();
    }

    // the sounds of a scene, under the two lists AudioManager sets the volume of
    internal static GameObject Sounds(out GameObject effects)
    {
        // Builds 2DSound with a BGList child holding BGM and an AudioEffectList child. The latter
        // is returned through effects so that callers can add their effect sounds under its
        // AudioManager.
        GameObject sound = Go("2DSound", null);
        Sound("BGM", Go("BGList", sound, typeof(AudioManager)));
        effects = Go("AudioEffectList", sound, typeof(AudioManager));
        return sound;
    }

    // the camera that also carries the game-services object, named as usegoogle.objname expects
    internal static GameObject MainCamera(params Type[] services)
    {
        GameObject go = Go("Main Creama", null, typeof(Camera));
        // The tag lets Camera.main find this camera; a z of -10 puts it in front of objects at z
        // 0.
        go.tag = "MainCamera";
        go.transform.localPosition = new Vector3(0, 0, -10);
        // Each given type is added as a component of the camera object.
        foreach (Type t in services) go.AddComponent(t);
        return go;
    }

    // UI Root/Camera/Anchor, with the message point that shows floating texts
    internal static GameObject Anchor()
    {
        // The path UI Root/Camera/Anchor is what TimeClock's Find expects in front of GameMenu.
        GameObject anchor = Go("Anchor", Go("Camera", Go("UI Root", null), typeof(UICamera)));
        // The text object is built at the root and handed to Host.Prefab; the message point at (0,
        // 200) keeps that result's TextUpEffect.
        GameObject msgText = Go("MsgText", null, typeof(UILabel), typeof(TextUpEffect));
        Go("BoardMessagePoint", anchor, typeof(ShowMessageText)).At(0, 200).Get<ShowMessageText>().ObjMsgText = Host.Prefab(msgText).Get<TextUpEffect>();
        return anchor;
    }
}
