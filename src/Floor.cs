/*
 * Tints the floor material and the health text with one of four colours chosen by the beam index,
 * following every ChangeColorEvent. It shows the floor canvas only between the start-game and
 * game-over events. It subscribes in Start and unsubscribes in OnDestroy.
 */
using UnityEngine;
using UnityEngine.UI;

public class Floor : MonoBehaviour {

    public static Floor fl;

    public Material myMaterial;

    Color[] arrColorBg;

    public GameObject floorCanvas;
    public GameObject health;
    private Text healthText;
    

    Color minWhite = new Color(0.36f, 0.41f, 0.47f, 1);
    Color minGreen = new Color(0.65f, 0.36f, 0.49f, 1);
    Color minBlue = new Color(0.26f, 0.87f, 0.61f, 1);
    Color minRed = new Color(0.95f, 0.84f, 0.52f, 1);

	void Start () {
        fl = this;
        
        

        arrColorBg = new Color[4];

        arrColorBg[0] = minWhite;
        arrColorBg[1] = minGreen;
        arrColorBg[2] = minBlue;
        arrColorBg[3] = minRed;

        healthText = health.GetComponent<Text>();


        LevelManager.startGameEvent += AwakenFloor;
        LevelManager.gameOverEvent += SleepFloor;
        InputBehaviour.ChangeColorEvent += ChangeMyColor;
        // Applies the current beam at once, since the event fires only on later changes.
        ChangeMyColor(LevelManager.lm.IntBeam);
    }

    void OnDestroy()
    {
        LevelManager.startGameEvent -= AwakenFloor;
        LevelManager.gameOverEvent -= SleepFloor;
        InputBehaviour.ChangeColorEvent -= ChangeMyColor;
    }

    private void ChangeMyColor(int currentCol)
    {
        // currentCol indexes arrColorBg directly, so it must be 0 to 3, the range that
        // InputBehaviour wraps the beam into.
        myMaterial.color = arrColorBg[currentCol];
        healthText.color = arrColorBg[currentCol];
    }

    public void ChangeFloorText(int amount)
    {
        healthText.text = amount.ToString();
    }




    // ============================

    private void AwakenFloor()
    {
        floorCanvas.SetActive(true);
    }

    private void SleepFloor()
    {
        floorCanvas.SetActive(false);
    }

}
