/*
 * Plays an eat animation and a sound on any trigger contact. Each time it picks a new random clip
 * and an integer pitch from minPitch up to maxPitch-1.
 */
using UnityEngine;

public class animationScript : MonoBehaviour {
    Animator anim;
    AudioSource AS;
    public AudioClip[] clips;
    public int minPitch;
    public int maxPitch;
    public ulong delay;
	// Use this for initialization
	void Start () {
        anim = GetComponent<Animator>();
        AS = GetComponent<AudioSource>();

        Randomise();
	}
	
    private void OnTriggerEnter2D(Collider2D col)
    {
        anim.SetTrigger("eat");
        Randomise();

        // Play's argument counts samples at 44100 Hz, so delay acts as whole seconds.
        AS.Play(44100 * delay);
    }

    void Randomise()
    {
        AS.clip = clips[Random.Range(0, clips.Length)];
        AS.pitch = Random.Range(minPitch, maxPitch);
    }
}
