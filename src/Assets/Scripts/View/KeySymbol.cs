/*
 * On Start, adds a child UI Image with the key sprite stretched over this object's rect. If
 * keyText is set, it also adds that text.
 */
using UnityEngine;
using UnityEngine.UI;

public class KeySymbol : MonoBehaviour
{

    Image image;

    public string keyText;

    void Start()
    {

        var imageObj = new GameObject();
        imageObj.name = "Highlight";
        var img = imageObj.AddComponent<Image>();
        img.transform.SetParent(gameObject.transform);
        img.sprite = Resources.Load<Sprite>("Sprites/Other/key");

        // Anchors spanning 0..1 with zero sizeDelta make the image fill its parent exactly.
        var rt = imageObj.GetComponent<RectTransform>();
        rt.localPosition = Vector3.zero;
        rt.localScale = Vector3.one;
        rt.anchorMin = Vector2.zero;
        rt.anchorMax = Vector2.one;
        rt.sizeDelta = Vector2.zero;

        if (keyText != null)
        {
            init(keyText);
        }
    }

    public void init(string key)
    {

        Size.AddTextTo(gameObject, "Key", key, Color.black, 0.8f);
    }

    void Update() { }

}
