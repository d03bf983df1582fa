/*
 * Plays a level marker's entry animation. Enter waits 1.87 seconds, then the scale animator gets
 * its in trigger and every other active animator on or under this object is switched off.
 */
using UnityEngine;

public class SelectLevelItem : MonoBehaviour {

    public Animator animRot;
    public Animator animScale;

	void Start () {
	
	}

    public void Enter()
    {
        Invoke("PlayScaleAnim",1.87f);
    }

    public void PlayScaleAnim()
    {
        Animator[] animlist=gameObject.GetComponentsInChildren<Animator>();
        for (int i = 0; i < animlist.Length; i++)
        {
            if (animlist[i] == animScale)
            {
                animlist[i].SetTrigger("in");
            }
            else
            {
                animlist[i].enabled = false;
            }
        }
    }

	void Update () {
	
	}

}
