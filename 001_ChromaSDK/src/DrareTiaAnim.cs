/*
 * Title-sequence panel that hides madeWithUnity on Awake, then, when the title menu starts it,
 * fires the Animator's "Play" trigger and plays sndDrareTia through SoundManager; ending it does
 * nothing.
 */
using DG.Tweening;
using UnityEngine;
using Rewired;
using UnityEngine.UI;

public class DrareTiaAnim : TitlePanel
{

    Animator anim;
    public AudioClip sndDrareTia;
    public Image madeWithUnity;

    void Awake()
    {
        madeWithUnity.gameObject.SetActive(false);
    }

    public void PlayAnim()
    {
        anim = GetComponent<Animator>();
        anim.SetTrigger("Play");

        SoundManager.instance.PlaySingleSfx(0.5f, false, sndDrareTia);
    }

    public override void RunOnStart()
    {
        PlayAnim();
    }

    public override void RunOnEnd()
    {

    }
}
