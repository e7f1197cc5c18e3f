/*
 * Runs a shop panel where gold buys one shield, nuke or check at a fixed price. Start caches the
 * Text of the three message objects and writes the prices into their labels. Each Buy method
 * checks the gold held by LevelManager, updates the stock and gold on success, and shows a success
 * or failure message that hides itself after four seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class Shop : MonoBehaviour
{
    private LevelManager lm;

    public GameObject shopCanvas;

    public GameObject warningCheck;
    public GameObject warningShield;
    public GameObject warningNuke;

    private Text warningCheckText;
    private Text warningShieldText;
    private Text warningNukeText;

    public Text priceCheckText;
    public Text priceShieldText;
    public Text priceNukeText;

    /// <summary>
    /// SetPrices shows these as text such as "2200 gold", so a change here also changes the labels.
    /// </summary>
    private int checkCost = 2500;
    private int shieldCost = 1500;
    private int nukeCost = 2200;

    private float originalWarningTimer = 4;

    void Start()
    {
        lm = LevelManager.lm;

        warningNukeText = warningNuke.GetComponent<Text>();
        warningCheckText = warningCheck.GetComponent<Text>();
        warningShieldText = warningShield.GetComponent<Text>();

        SetPrices();
    }

    public void ShowShop(bool show)
    {
        if (show)
        {
            shopCanvas.SetActive(true);
        }else
        {
            shopCanvas.SetActive(false);
        }
    }

    private void SetPrices()
    {
        priceNukeText.text = nukeCost + " gold";
        priceCheckText.text = checkCost + " gold";
        priceShieldText.text = shieldCost + " gold";
    }

    public void BuyShield()
    {
        // Equal gold is enough: with 1500 gold a shield sells, but a nuke at 2200 does not.
        if (lm.Gold >= shieldCost)
        {
            lm.AddShield(1);
            // ChangeMoney receives the positive price; how it changes the balance is decided in
            // LevelManager.
            lm.ChangeMoney(shieldCost);
            SetWarning(true, warningShieldText, warningShield);
        }else
        {
            SetWarning(false, warningShieldText, warningShield);
        }
    }

    public void BuyNuke()
    {
        if (lm.Gold >= nukeCost)
        {
            lm.AddNuke(1);
            lm.ChangeMoney(nukeCost);
            SetWarning(true, warningNukeText, warningNuke);
        }
        else
        {
            SetWarning(false, warningNukeText, warningNuke);
        }
    }

    public void BuyCheck()
    {
        if (lm.Gold >= checkCost)
        {
            lm.AddCheck(1);
            lm.ChangeMoney(checkCost);
            SetWarning(true, warningCheckText, warningCheck);
        }
        else
        {
            SetWarning(false, warningCheckText, warningCheck);
        }
    }



    void SetWarning(bool succes, Text dummyText, GameObject dummy)
    {
        if (succes) 
        {
            dummyText.text = "Purchase Completed";
            // Pressing again while a message shows starts a second countdown, and the earlier one
            // hides the object first: clicks at 0 s and 3 s hide it at 4 s.
            StartCoroutine(ToDeactivate(dummy));
        }
        else
        {
            dummyText.text = "Not enough gold";
            StartCoroutine(ToDeactivate(dummy));
        }
    }

    /// <summary>
    /// Each message counts its own time down instead of sharing one timer with the others.
    /// </summary>
    IEnumerator ToDeactivate(GameObject dummy)
    {
        dummy.SetActive(true);
        float timerWarning = originalWarningTimer;

        while (timerWarning >0)
        {
            timerWarning -= Time.deltaTime;
            yield return null;
        }
        dummy.SetActive(false);
        yield return null;
    }
}
