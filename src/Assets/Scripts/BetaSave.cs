using UnityEngine;

public class BetaSave : MonoBehaviour {

    private void Start () {
        if(GetComponent<UnityEngine.UI.Text>() != null){
            string tileName = GetComponent<UnityEngine.UI.Text>().text;
            PlayerPrefs.SetInt(tileName,1);
        }
    }

}
