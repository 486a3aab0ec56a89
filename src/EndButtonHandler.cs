using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Shows the replay and exit buttons once the credits object has been destroyed.
/// </summary>
public class EndButtonHandler : MonoBehaviour {

    public GameObject credits;

    //Two buttons players get to choose - Play again or exit
    public Button playAgain;
    public Button exit;

    // Use this for initialization
    void Start () {

        //Initialize the two buttons
        Button playAgainButton = playAgain.GetComponent<Button>();
        Button exitButton = exit.GetComponent<Button>();

        //When pressed, perform two events - restart the loop and quit the game
        playAgainButton.onClick.AddListener(PlayAgain);
        exitButton.onClick.AddListener(Exit);   

    }
	
	// Enable the two buttons after the credits roll
	void Update () {

        //If the credits has finished rolling
        if(credits == null)
        {

            //Show the buttons and allow the players to choose between playing the game again or exiting it
            playAgain.gameObject.SetActive(true);
            // Unity's overloaded == treats a destroyed credits object as null, so this fires once
            // the credits card reaches the camera.
            exit.gameObject.SetActive(true);
        }

    }

    /**
     * Exits the game.
     */
    void Exit()
    {
        // Has no effect in the editor.
        Application.Quit();
    }

    /**
     * Restart the game
     */
    void PlayAgain()
    {

        //Restarts the game
        SceneManager.LoadScene(0);

        //Destroys the language controller object so that you can choose a language again
        Destroy(GameObject.Find("LanguageController"));
    }
}
