/*
 * Sets the dictionary language on Awake. English, Spanish and Portuguese system languages are used
 * as they are, and any other falls back to English. The log prints the system language, not the
 * chosen one.
 */
using UnityEngine;

public class SetLanguage : MonoBehaviour {
    void Awake() {
        //Run this script before title
        if (Application.systemLanguage == SystemLanguage.English || Application.systemLanguage == SystemLanguage.Spanish || Application.systemLanguage == SystemLanguage.Portuguese) {
            LanguageDictionary.SetLanguage(Application.systemLanguage);
        } else {
            LanguageDictionary.SetLanguage(SystemLanguage.English);
        }

        Debug.Log("<color=cyan>Language set: " + Application.systemLanguage + "</color>", gameObject);
    }
}
