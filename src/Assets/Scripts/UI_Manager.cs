/*
 * HUD controller that persists across scene loads. It hides the HUD elements while the tracked
 * build index is 0 and shows them otherwise. It polls the active scene, and when the build index
 * differs from the last one seen, it refreshes the level name and the player's state display.
 * OnChangeUIState maps a player's state to one of four sprites and a label; Char_Movement also
 * calls it on keys 1–4.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class UI_Manager : MonoBehaviour
{
    private bool mainMenu;

    private GameObject playerHUD;
    public GameObject currentPlayerState;
    public GameObject currentStateText;
    public GameObject currentLevelText;

    private PhysicsState UIState;

    private int currentSceneIndex;

    /// <summary>
    /// Needs at least four sprites in the order SOL, LIQ, GAS, PLA, because OnChangeUIState indexes
    /// 0 to 3.
    /// </summary>
    public List<Sprite> stateImages;
    
    void Awake()
    {
        // DontDestroyOnLoad keeps this object and its HUD references alive across scene loads.
        DontDestroyOnLoad(this.gameObject);

        // currentSceneIndex is still 0 here. If the first scene has index 2, the first Update
        // hides the HUD, sees 0 differs from 2, refreshes again and stores 2.
        OnLevelChange();

        gameObject.SetActive(true);
    }

    // Update is called once per frame
    void Update()
    {
        // Build index 0 is the case that hides the state image, state text and level text.
        if(currentSceneIndex == 0)
        {
            currentPlayerState.SetActive(false);
            currentStateText.SetActive(false);
            currentLevelText.SetActive(false);

        }
        else
        {
            currentPlayerState.SetActive(true);
            currentStateText.SetActive(true);
            currentLevelText.SetActive(true);
        }

        // OnLevelChange runs before the new index is stored, and it runs once per detected change.
        if (currentSceneIndex != SceneManager.GetActiveScene().buildIndex)
        {
            OnLevelChange();
            currentSceneIndex = SceneManager.GetActiveScene().buildIndex;
        }
    }

    public void OnLevelChange()
    {
        if(currentLevelText != null)
        {
            Text levelText = currentLevelText.GetComponent<Text>(); 
            Scene thisScene = SceneManager.GetActiveScene();
            levelText.text = thisScene.name;

            // Finds the player only by the exact name "Player" among active objects.
            GameObject player = GameObject.Find("Player");

            if (player != null)
            {
                Char_Movement playerController = player.GetComponent<Char_Movement>();

                if (playerController != null)
                {
                    OnChangeUIState(playerController);
                }

            }
            else
            {
                Debug.Log("Player object not found, please find him");
            }

        }
        else
        {
            Debug.Log("current level text object is missing");
        }

        
    }

    public void OnChangeUIState(Char_Movement player)
    {
        if (player == null)
        {
            Debug.LogError("Player Controller missing, cannot change image.");
            return;
        }

        // Each state sets both the image and its label text.
        switch (player.state)
        {
            case PhysicsState.SOL:
                currentPlayerState.GetComponent<Image>().sprite = stateImages[0];
                currentStateText.GetComponent<Text>().text = "Solid";
                break;
            case PhysicsState.LIQ:
                currentPlayerState.GetComponent<Image>().sprite = stateImages[1];
                currentStateText.GetComponent<Text>().text = "Liquid";
                break;
            case PhysicsState.GAS:
                currentPlayerState.GetComponent<Image>().sprite = stateImages[2];
                currentStateText.GetComponent<Text>().text = "Gas";
                break;
            case PhysicsState.PLA:
                currentPlayerState.GetComponent<Image>().sprite = stateImages[3];
                currentStateText.GetComponent<Text>().text = "Plasma";
                break;
        }
    }
}
