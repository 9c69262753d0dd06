/*
 * Scales the Image uniformly by its sprite's width-to-height ratio times its rect's
 * height-to-width ratio, recomputed in Awake, Start and OnEnable, also in edit mode.
 */
using UnityEngine;
using UnityEngine.UI;

[ExecuteInEditMode]
public class ScaleImageToWidth : MonoBehaviour
{

    private void Awake()
    {
        updateImage();
    }


    // Use this for initialization
    void Start()
    {
        updateImage();
    }

    void OnEnable()
    {
        updateImage();
    }

    private void updateImage()
    {
        Image image = this.GetComponent<Image>();
        if (image != null && image.sprite != null)
        {
            Rect imageRect = image.sprite.rect;

            Rect areaRect = image.rectTransform.rect;

            // For a 200x100 rect and a 100x100 sprite, startAspect is 0.5, W2 is 50 and AR is 0.5,
            // so the scale becomes 0.5.
            float startAspect = areaRect.height / areaRect.width;

            float W2 = imageRect.width * startAspect;
            float AR = W2 / imageRect.height;

            if (!float.IsNaN(AR))
            {
                image.rectTransform.localScale = new Vector3(AR, AR, 1);
            }
        }
    }
}
