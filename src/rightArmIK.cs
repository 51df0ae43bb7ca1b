/*
 * Exposes methods that set the arm animator's ChangeChannel trigger and Control bool, and that set
 * GameManager's radioBusy and tabletBusy flags used to gate radio and tablet input.
 */
using RootMotion.FinalIK;
using UnityEngine;

public class rightArmIK : MonoBehaviour
{
    public Animator animator;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ChangeChannelRadio()
    {
        // The channel change triggers only when neither the tablet nor the radio is busy, while
        // CarControlSystem checks only tabletBusy.
        if (!GameManager.singleton.tabletBusy && !GameManager.singleton.radioBusy)
            animator.SetTrigger("ChangeChannel");
    }

    public void OpenTablet()
    {
            animator.SetBool("Control", true);
    }

    public void CloseTablet()
    {
        print("ClosingTablet");
        animator.SetBool("Control", false);
    }

    public void RadioBusy()
    {
        GameManager.singleton.radioBusy = true;
    }

    public void TabletBusy()
    {
        // This toggles rather than sets, so calls must come in pairs, one as the tablet comes up
        // and one as it goes down.
        GameManager.singleton.tabletBusy = !GameManager.singleton.tabletBusy;
    }

    public void FreeRadio()
    {
        GameManager.singleton.radioBusy = false;
    }

}
