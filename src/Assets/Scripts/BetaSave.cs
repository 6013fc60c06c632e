/*
 * On start, stores 1 in PlayerPrefs under this object's Text content as key.
 */
using UnityEngine;

public class BetaSave : MonoBehaviour {

    private void Start () {
        // Objects without a Text component store nothing.
        if(GetComponent<UnityEngine.UI.Text>() != null){
            string key = GetComponent<UnityEngine.UI.Text>().text;
            PlayerPrefs.SetInt(key,1);
        }
    }

}
