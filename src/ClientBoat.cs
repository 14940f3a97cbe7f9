/*
 * Plays a boat's motion effects from its public speed, which this class only lowers. While speed
 * is positive it plays Swim and the AudioSource, and a Silnik boat also runs EngineSplash; at zero
 * it stops these and plays Stand.
 */
using UnityEngine;

public class ClientBoat : MonoBehaviour {
    public Transform SitPoint;
    public Transform FishingPoint;

    public enum Boat_type
    {
        Wiosla = 1,
        Silnik=2
    }
    public Boat_type BoatType = Boat_type.Wiosla;

    public float speed;
    public Animator Anims;
    public ParticleSystem EngineSplash;
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {

		if(speed>0){
            Anims.Play("Swim");

            if (!GetComponent<AudioSource>().isPlaying) {
                GetComponent<AudioSource>().Play();
            }

            if (BoatType == Boat_type.Silnik) {
                if (!EngineSplash.isPlaying) {
                    EngineSplash.Play();
                }
                if (GetComponent<AudioSource>().isPlaying) {
                    // Pitch rises with speed: speed 5 gives 1.5.
                    GetComponent<AudioSource>().pitch = 1 + speed * 0.1f;
                }
            }

            speed =  Mathf.Lerp(speed,  0,  Time.deltaTime * 5);
            // Lerp alone never reaches 0, so values under 0.05 snap to 0, letting the stopped
            // branch run.
            if (speed < 0.05f) {
                speed = 0;
            }
        }else{
            if (BoatType == Boat_type.Silnik) {
                if (EngineSplash.isPlaying) {
                    EngineSplash.Stop();
                }
            }
            if (GetComponent<AudioSource>().isPlaying) {
                GetComponent<AudioSource>().Stop();
            }
            Anims.Play("Stand");
        }
    }
}
