/*
 * Runs a star-rating screen. Star buttons call Rate, which stores the score and starts
 * HighlightRating to update the child star images, play a sound, flash a reaction word and set a
 * localized message. Continue (also bound to Escape) and Skip set a completion flag in PlayerPrefs
 * and then load the gameplay scene after a short delay. A score of 4 or 5 opens the store window
 * instead, whose TakeToStore skips after opening the store.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Analytics;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class Rating : MonoBehaviour {
    /// <summary>
    /// Index 0 is the empty star sprite and index 1 is the filled one, as HighlightRating uses
    /// them.
    /// </summary>
    public Sprite[] ratingStar = new Sprite[2];
    /// <summary>
    /// Indexed by star count minus one, so a 5-star rating plays element 4.
    /// </summary>
    public AudioClip[] ratingSounds = new AudioClip[5];
    public GameObject StoreWindow;
    public Text topText;
    public Text bottomText;
    int score;
    string starReaction = "Ok!";
    string storeURL = string.Empty;
    AudioSource audioSource;
    public GameObject tapButton;
    /// <summary>
    /// These count how often 1 and 5 stars were tapped, and together they choose the 1-star and
    /// 5-star messages.
    /// </summary>
    int bye;
    int thanks;

    void Awake () {
        audioSource = GetComponent<AudioSource>();
    }

    private void Start() {
        Analytics.CustomEvent("rating", new Dictionary<string, object> {
            { "showed_up", true }
        });
    }

    void Update() {
        if (Input.GetKeyUp(KeyCode.Escape))
            Continue();
    }
    
    #region Continue button
    public void Continue() {
        PlayerPrefs.SetInt("rating_final", 1);

        // A score of 4 or 5 shows the store window and leaves the scene open. A score of 1 to 3
        // goes straight to Skip.
        if (didVote()) {
            if (score > 3)
                StoreWindow.SetActive(true);
            else
                Skip();

            Debug.Log("Sending score of: " + score + " stars to Analytics...");
            Analytics.CustomEvent("rating", new Dictionary<string, object> {
                { "score", score }
            });
        } else {
            Skip();
        }
        
        Analytics.CustomEvent("rating", new Dictionary<string, object> {
            { "voted", didVote() }
        });
    }

    void LoadScene() {
        SceneManager.LoadScene("gameplay");
    }
    #endregion

    bool didVote() {
        if (score > 0)
            return true;

        else return false;
    }

    #region Star buttons
    /// <summary>
    /// Tapping one star again while the score is 1 clears the rating, because score and stars both
    /// become 0.
    /// </summary>
    public void Rate(int stars = 5) {
        if (score == 1 && stars == 1) {
            score = 0;
            stars = 0;
        }

        score = stars;
        StartCoroutine(HighlightRating(stars));
        tapButton.SetActive(false);
    }

    IEnumerator HighlightRating(int stars = 5) {
        if (stars < 3)
            starReaction = "No!";
        
        if (stars == 3)
            starReaction = "Ok!";
        
        if (stars > 3)
            starReaction = "Yes!";
        
        if (stars < 5 && stars > 0) {
            // Empties the stars above the new rating, from the last child down to index stars.
            // With 5 children and 3 stars, children 4 and then 3 are emptied, 0.05 seconds apart.
            for (int i = transform.childCount - 1; i > stars - 1; i--) {
                transform.GetChild(i).GetComponent<Image>().sprite = ratingStar[0];
                yield return new WaitForSeconds(0.05f);
            }
        }

        //Desmarca todas caso seja 0
        if (stars == 0) {
            for (int i = 0; i < transform.childCount; i++)
                transform.GetChild(i).GetComponent<Image>().sprite = ratingStar[0];
        }

        if (stars > 0) {
            // Fills children 0 to stars-1 in order, so the stars must be the first children here
            // and each needs Image and Animation components.
            for (int i = 0; i < stars; i++) {
                transform.GetChild(i).GetComponent<Image>().sprite = ratingStar[1];
                transform.GetChild(i).GetComponent<Animation>().Play();
                yield return new WaitForSeconds(0.05f);
            }

            audioSource.clip = ratingSounds[stars - 1];
            audioSource.Play();
            // The reaction word chosen above is flashed on the highest filled star.
            StartCoroutine(StarReaction(stars - 1));
        }

        switch (stars) {
            case 0:
                bottomText.text = string.Empty;
                break;
            case 1:
                // Checked in order, so matching bye and thanks counts win. For example, after one
                // 5-star tap (thanks 1), the first 1-star tap shows "What?".
                if (bye == 0 && thanks == 0)
                    bottomText.text = LanguageDictionary.GetTranslation("I have a secret, tap 5 stars!");
                else if (bye == 0 && thanks == 1)
                    bottomText.text = LanguageDictionary.GetTranslation("What?");
                else if (bye == 1 && thanks == 1)
                    bottomText.text = LanguageDictionary.GetTranslation("Ok, you're not!");
                else if (bye == 2 && thanks == 2)
                    bottomText.text = LanguageDictionary.GetTranslation("Don't you like this awesome game?");
                else if (bye == 3 && thanks == 3)
                    bottomText.text = LanguageDictionary.GetTranslation("It's not fair!\n :(");
                else if (bye == 4 && thanks == 4)
                    bottomText.text = LanguageDictionary.GetTranslation("Ok, we got it!");
                else if (bye == 1)
                    bottomText.text = LanguageDictionary.GetTranslation("We deserve better than that!\n:(");
                else if (bye == 2)
                    bottomText.text = LanguageDictionary.GetTranslation("Why?");
                else
                    bottomText.text = LanguageDictionary.GetTranslation("It's so unfair!\n :(");
                // Counted after choosing, so the next 1-star tap picks a later line.
                bye++;
                break;
            case 2:
                bottomText.text = LanguageDictionary.GetTranslation("Oh, come on!");
                break;
            case 3:
                bottomText.text = LanguageDictionary.GetTranslation("One more star, please!");
                break;
            case 4:
                bottomText.text = LanguageDictionary.GetTranslation("Ohhh, we love you too!");
                break;
            case 5:
                // thanks grows after each choice, so from the fifth 5-star tap on, the last
                // message repeats.
                if (thanks == 0)
                    bottomText.text = LanguageDictionary.GetTranslation("You're the best player in the world!");
                else if (thanks == 1)
                    bottomText.text = LanguageDictionary.GetTranslation("Seriously, we love you!");
                else if (thanks == 2)
                    bottomText.text = LanguageDictionary.GetTranslation("You're awesome!");
                else if (thanks == 3)
                    bottomText.text = LanguageDictionary.GetTranslation("You have a good taste!");
                else
                    bottomText.text = LanguageDictionary.GetTranslation("You're our hero! We'll never forget that!");
                thanks++;
                break;
        }
    }

    IEnumerator StarReaction(int starNumber = 0) {
        // Each star's first child holds the reaction Text, which is shown for 0.25 seconds and
        // then hidden.
        transform.GetChild(starNumber).GetChild(0).GetComponent<Text>().text = starReaction;
        transform.GetChild(starNumber).GetChild(0).GetComponent<Text>().enabled = true;
        yield return new WaitForSeconds(0.25f);
        transform.GetChild(starNumber).GetChild(0).GetComponent<Text>().enabled = false;
    }
    #endregion

    public void Skip() {
        PlayerPrefs.SetInt("rating_final", 1);
        // Invoke finds LoadScene by its name string, so renaming that method stops the scene
        // change without any compile error.
        Invoke("LoadScene", 0.2f);
    }

    /// <summary>
    /// Opens the store page, then acts as Skip, so the flag is set and gameplay loads.
    /// </summary>
    public void TakeToStore() {
        storeURL = "https://play.google.com/store/apps/details?id=com.BravoTec.WestyWest";
        Application.OpenURL(storeURL);
        Skip();
    }
}
