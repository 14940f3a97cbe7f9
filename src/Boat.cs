/*
 * Drives a boat from the Human's joystick input, but only while that Human reports IsSwiming.
 * Rowing boats ease toward a fixed speed and turn the camera point round. Motor boats ease toward
 * a joystick-scaled speed, pull the camera point back, run an engine splash and raise the audio
 * pitch with speed. Touching anything tagged "Terrain" zeroes speed and blocks forward movement
 * until the contact ends. When not swimming, the boat slows to rest and the camera point and
 * effects are restored.
 */
using UnityEngine;

public class Boat : MonoBehaviour {

    public int ClientBoatID = 0;
	/// <summary>
	/// Update chooses rowing handling for Wiosla (1) and motor handling for Silnik (2).
	/// </summary>
	public enum Boat_type {

        Wiosla = 1,
        Silnik = 2
	}

    public Boat_type BoatType = Boat_type.Wiosla;

	public Transform HumanPoint;
    public Transform FishingPoint;
	public Animator Anims;
    public float speed = 0;
	public float speed_max = 1;
	
	Vector2 joystic_cord = Vector2.zero;

    private bool isColide = false;

	// Use this for initialization
	void Start () {
	}

    void OnCollisionEnter(Collision collision)
    {
        if(collision.transform.tag == "Terrain")
        {
            speed = 0.0F;
            isColide = true;
        }
    }


    /// <summary>
    /// Speed is zeroed on every contact step, so it cannot build up against the terrain while
    /// Update keeps easing it upward.
    /// </summary>
    void OnCollisionStay(Collision collision)
    {
        if (collision.transform.tag == "Terrain")
        {
            speed = 0.0F;
            isColide = true;
        }
    }

    void OnCollisionExit(Collision collision)
    {
        if (collision.transform.tag == "Terrain")
        {
            isColide = false;
        }
    }

	// Update is called once per frame
	void Update () {

    

            if (!isColide)
            {
                // Moves along the boat's own forward axis by speed units per second.
                transform.Translate(Vector3.forward * (Time.deltaTime * speed));

            }


        			Transform viewCameraPoint = GameObject.Find("ViewCameraPoint").transform;

            if (FindObjectOfType<Human>().IsSwiming)
			{
				joystic_cord = FindObjectOfType<Human>().Joystic_cordinates;

				if(BoatType == Boat_type.Wiosla)
				{
					if(joystic_cord.y > 0.5f)
					{
						// Eases toward 2 with factor deltaTime, so from 0 on a 0.02 s frame the
						// speed becomes 0.04. A joystick y of 0.5 or less leaves speed unchanged.
						speed = Mathf.Lerp(speed, 2, Time.deltaTime);
					}

                    viewCameraPoint.localEulerAngles = new Vector3(viewCameraPoint.localEulerAngles.x, 180.0f, viewCameraPoint.localEulerAngles.z);

					Anims.Play("Swim");

                    if (!this.audio.isPlaying)
                    {
                       this.audio.Play();
                    }
				}

				if(BoatType == Boat_type.Silnik)
				{
					if(joystic_cord.y > 0.5f)
					{
						speed = Mathf.Lerp(speed, (speed_max * joystic_cord.y), Time.deltaTime);
					}

                    viewCameraPoint.localPosition = new Vector3(viewCameraPoint.localPosition.x, viewCameraPoint.localPosition.y, -5.0f);

					Anims.Play("Swim");

                    if (GameObject.Find("EngineSplash").particleSystem.isPlaying == false)
                    {
                        GameObject.Find("EngineSplash").particleSystem.Play();
                    }

                    if (!this.audio.isPlaying)
                    {
                        this.audio.Play();
                    }

                    if (this.audio.isPlaying)
                    {
                        // Pitch rises 0.1 per unit of speed, so a speed of 2 gives a pitch of 1.2.
                        audio.pitch = 1.0f + speed * 0.1f;
                    }
				}

                // Turns half a degree per frame for each unit of joystick x, so the turn rate
                // follows the frame rate.
                transform.Rotate(Vector3.up * (joystic_cord.x * 0.5f));
			}
            else
			{
                if (this.audio.isPlaying)
                {
                    this.audio.Stop();
                }
            }
			
			if(FindObjectOfType<Human>().IsSwiming == false)
			{
                joystic_cord = Vector2.zero;
				Anims.Play("Stand");

				if(speed > 0)
				{
					// Slowing runs five times faster than speeding up. Below 0.05 the speed snaps
					// to 0, so the Lerp leaves no tiny residual drift.
					speed = Mathf.Lerp(speed, 0.0f, Time.deltaTime * 5.0f);

					if(speed < 0.05f)
					{
						speed = 0;
					}
				}
                if (BoatType == Boat_type.Wiosla)
				{
					 viewCameraPoint.localEulerAngles = new Vector3(viewCameraPoint.localEulerAngles.x, 0.0f, viewCameraPoint.localEulerAngles.z);
				}
				if(BoatType == Boat_type.Silnik)
				{
					viewCameraPoint.localPosition = new Vector3(viewCameraPoint.localPosition.x, viewCameraPoint.localPosition.y, 0.5f);

                    if (GameObject.Find("EngineSplash").particleSystem.isPlaying)
                    {
                        GameObject.Find("EngineSplash").particleSystem.Stop();
                    }
				}
			}
	}
}
