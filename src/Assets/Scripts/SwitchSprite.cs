/*
 * Blinks a UI Image between two sprites every interval seconds and can toggle the first child in
 * step. It does this only if the saved bank balance qualifies when Start runs.
 */
using UnityEngine;
using UnityEngine.UI;

public class SwitchSprite : MonoBehaviour {
    public Sprite[] sprites = new Sprite[2];
    public bool blinkChild;
    public float interval = 1;

    Image imageToChange;

    void Start() {
        // The stored balance is divided by the save multiplier before it is compared with 500.
        if (PlayerPrefs.GetInt(Parameters.bankBalance) / Parameters.standardSaveMultiplier >= 500) {
            imageToChange = GetComponent<Image>();
            InvokeRepeating("Switch", interval, interval);
        }
    }

    void Switch() {
        // Any sprite other than sprites[0], including the image's starting sprite, switches to
        // sprites[0].
        if (imageToChange.sprite == sprites[0]) {
            if (blinkChild)
                transform.GetChild(0).gameObject.SetActive(false);
            imageToChange.sprite = sprites[1];
        } else {
            if (blinkChild)
                transform.GetChild(0).gameObject.SetActive(true);
            imageToChange.sprite = sprites[0];
        }
    }
}
