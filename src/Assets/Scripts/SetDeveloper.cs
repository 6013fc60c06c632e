using UnityEngine;
using UnityEngine.SceneManagement;

public class SetDeveloper : MonoBehaviour {
    public void SetDev(int devNumber = 0) {
        //Cria a play pref com o dev escolhido pelo player.
        PlayerPrefs.SetInt("chosenChar", Parameters.devNumber[devNumber]);

        if (devNumber == 0) Achievements.Unlock("CgkIvvXpy9MQEAIQIQ");
        else Achievements.Unlock("CgkIvvXpy9MQEAIQIg");

        SceneManager.LoadScene("gameplay");
    }
}
