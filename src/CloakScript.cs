/*
 * Spends stored cloak charges to make the player briefly untouchable. CallCloak takes one charge
 * and starts UseCloak. UseCloak starts the CoolDown countdown, disables the player's colliders and
 * tints its sprites, then blinks before restoring both. Start must run after Awake, because it
 * uses the SkinSetter that Awake found to pick the skin child. The charge count is shared with
 * CloakBuy through the cloakUpgrade PlayerPrefs key.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class CloakScript : MonoBehaviour {

    GameObject CDImage, CButton;
    public Color color;
	Transform Player;
	textUpdater TU;
	SpriteRenderer[] player;

	CapsuleCollider2D[] collidersToTurnOff;

    SkinSetter SS;
	int currentSkin, amount;

	public int cooldown;
	public float duration;

	// Use this for initialization
	void Awake () {
		Player = GameObject.FindGameObjectWithTag("Player").transform;
		SS = Player.GetComponent<SkinSetter>();
		amount = PlayerPrefs.GetInt("cloakUpgrade", 0);
		player = new SpriteRenderer[3];
		collidersToTurnOff = new CapsuleCollider2D[2];
		CDImage = transform.GetChild(0).gameObject;
        CButton = transform.GetChild(1).gameObject;
		TU = CDImage.GetComponent<textUpdater>();
	}
	

	void Start () {
        // Child 0 of the player holds a shared sprite, so skin n sits at child n+1; for example,
        // currentSkin 0 reads child 1.
        currentSkin = SS.currentSkin + 1;
		player[2] = Player.GetChild(0).GetComponent<SpriteRenderer>();
		player[0] = Player.GetChild(currentSkin).GetChild(0).GetComponent<SpriteRenderer>();
		player[1] = Player.GetChild(currentSkin).GetChild(1).GetComponent<SpriteRenderer>();

		collidersToTurnOff[0] = Player.GetComponent<CapsuleCollider2D>();
		collidersToTurnOff[1] = Player.GetChild(currentSkin).GetChild(0).GetComponent<CapsuleCollider2D>();

		// With no charges, the button starts hidden and the countdown image is shown in its place.
		if(amount<1) {
            CButton.SetActive(false);
            CDImage.SetActive(true);
        }
	}

	public void CallCloak(){
		if(amount>0) {
			StartCoroutine(UseCloak());
			amount--;
			PlayerPrefs.SetInt("cloakUpgrade", amount);
		}
	}

	IEnumerator CoolDown() {
		CButton.SetActive(false);
		CDImage.SetActive(true);
		int temp = cooldown;
		while(temp>0) {
			TU.UpdateText(temp);
			yield return new WaitForSeconds(1);
			temp--;
		}
		CDImage.SetActive(false);
		CButton.SetActive(true);
	}

	IEnumerator UseCloak() {
		StartCoroutine(CoolDown());

		// Remembers the first sprite's colour before tinting; all three renderers get this one
		// colour back at the end.
		Color temp = player[0].color;
		
		foreach (CapsuleCollider2D c in collidersToTurnOff)
			{
				c.enabled = false;
			}

		foreach (SpriteRenderer PlayerR in player) 
		{
			PlayerR.color = color;
		}

		// Half of duration stays solid, then four blink cycles of two duration/16 waits fill the
		// other half; for example, duration 4 gives 2s solid plus eight waits of 0.25s.
		yield return new WaitForSeconds(duration/2);
		for (int i = 0; i<4; i++) {
			foreach (SpriteRenderer PlayerR in player)
			{
				PlayerR.color = color;
			}
			yield return new WaitForSeconds(duration/16);
			foreach (SpriteRenderer PlayerR in player)
			{
				PlayerR.color = temp;
			}
			yield return new WaitForSeconds(duration/16);
		}

		foreach (CapsuleCollider2D c in collidersToTurnOff)
		{
			c.enabled = true;
		}

		foreach (SpriteRenderer PlayerR in player) 
		{
			PlayerR.color = temp;
		}
	}
}
