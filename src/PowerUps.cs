/*
 * Spends one nuke or shield from LevelManager's stock when any is left, raises the matching static
 * event for other scripts and shows its effect object; with none left nothing happens.
 */
using UnityEngine;

public class PowerUps : MonoBehaviour
{


    public static event nukeDelegate NukeEvent;

    public static event shieldDelegate ShieldEvent;

    public LevelManager lm;

    public GameObject myNuke;
    public GameObject myShield;

    private void Start()
    {
        lm = LevelManager.lm;
    }

    public void Nuke()
    {
        if(lm.IntNuke > 0)
        {
            lm.AddNuke(-1);
            // The null check skips the call when no script has subscribed, since invoking an empty
            // event would throw.
            if (NukeEvent != null)
            {
                NukeEvent();
            }
            myNuke.SetActive(true);
        }
    }

    public void Shield()
    {
        if (lm.IntShield > 0)
        {
            lm.AddShield(-1);
            if (ShieldEvent != null)
            {
                ShieldEvent();
            }
            myShield.SetActive(true);
        }
    }

    public delegate void nukeDelegate();
    public delegate void shieldDelegate();
}
