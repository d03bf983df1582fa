/*
 * A pickup that reports itself to the player when hit, then hides and plays the pickup sound at
 * the camera.
 */
using UnityEngine;

public class Star : MonoBehaviour {

    public int Id;

	void Start () {
	
	}
	
	void Update () {
	
	}

    public void OnHit()
    {
        Player.me.OnStarEnter(this);
        gameObject.SetActive(false);
        SoundManager.Me.Play("Sound/pickstar", PlayerCamera.me.transform.position);
    }
}
