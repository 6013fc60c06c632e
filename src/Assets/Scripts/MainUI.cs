/*
 * On its first frame, activates Play Games, signs in and stores whether it succeeded.
 */
using GooglePlayGames;
using UnityEngine;

public class MainUI : MonoBehaviour {
    public static bool isAuthenticated;

    void Start() {
        PlayGamesPlatform.Activate();
        PlayGamesPlatform.Instance.Authenticate((bool success) => isAuthenticated = success);
    }
}
