using UnityEngine;

/// <summary>
/// Touch joystick. It writes the static VJRvector and VJRnormals, and FixedUpdate reads them to
/// move, rotate and burn fuel.
/// </summary>
public class Joystick : MonoBehaviour {

    public  GameObject		player;
    private GarageManager   garageManager;

	//External Variables
	public  static Vector2 VJRvector;						//Output
	/// <summary>
	/// VJRvector divided by the radius length. Because the knob is clamped to that radius, each
	/// component stays within -1..1.
	/// </summary>
	public  static Vector2 VJRnormals;						//Output

    //Local Variables Auto-calKulate
    private Vector2 position;
    private Vector2 origin;
    private Rigidbody playerRigidbody;              // Reference to the player's rigidbody.
    private AudioSource audios;                           // Reference to the audio source.
    private Vector3 movement;                   // The vector to store the direction of the player's movement.
    private Animation anim;                      // Reference to the animator component.
    private float length;
    private PlayerFuel playerFuel;
    public GameObject joystick;
    public float fuelTimes = 2f;
    public float speed = 6f;            // Speed of player
    public float rotationSpeed = 10f;

    void Awake()
    {
        garageManager = GameObject.FindGameObjectWithTag("GM").GetComponent<GarageManager>();
        audios = GetComponents<AudioSource>()[0];
        playerFuel = GetComponent<PlayerFuel>();
        // Radius in pixels scaled by screen width: 100 at 2048 px wide, 50 at 1024.
        length = 100.0f * Screen.width / 2048f;
        anim = GetComponent<Animation>();
        playerRigidbody = GetComponent<Rigidbody>();
        // A missing "controls" key reads as 0 and also lands here. It hides the on-screen stick
        // and disables this component.
        if (PlayerPrefs.GetInt("controls") <= 0)
        {

            anim["run"].speed = 1;
            joystick.SetActive(false);
            this.GetComponent<Joystick>().enabled = false;
        }

        if (PlayerPrefs.GetInt("engine") > 0)
        {
            // Speeds up by the engine upgrade, e.g. level 2 with enginePercentage[1] = 0.2 gives 6
            // * 1.2 = 7.2.
            speed *= 1 + garageManager.enginePercentage[PlayerPrefs.GetInt("engine") - 1];
        }

        if (PlayerPrefs.GetInt("damage1") > 0)
        {
            // Any positive "damage1" applies damagedEnginePerc once. Death writes 100 to this key.
            speed *= garageManager.damagedEnginePerc;
        }
    }

    public void EnableJoystick() { 
		ResetJoystick();
	}

	public void ResetJoystick() {
        VJRvector.x = 0;
        VJRvector.y = 0;
        VJRnormals = VJRvector;
        position = origin;
        joystick.transform.GetChild(0).gameObject.SetActive(false);
        joystick.transform.GetChild(1).gameObject.SetActive(false);
	}
	
	/// <summary>
	/// Clamps endPoint to a circle around midPoint, e.g. mid (0,0), end (300,400), max 100 gives
	/// (60,80).
	/// </summary>
	Vector2 GetRadius(Vector2 midPoint, Vector2 endPoint, float maxDistance) {  
        Vector2 endPoint2 = endPoint;
		if (Vector2.Distance(midPoint, endPoint) > maxDistance)
        {
		    endPoint2 = endPoint - midPoint;
		    endPoint2 = endPoint2.normalized;
		    return  endPoint2 * maxDistance + midPoint;
		}
		return endPoint;
	}
	
	Vector2 GetControls(Vector2 pos, Vector2 ori) {
        Vector2 vector = new Vector2();
		if (Vector2.Distance (pos,ori) > 0) {
				vector = new Vector2(pos.x - ori.x, pos.y - ori.y);
		}
		return vector;
	}

    void Update()
    {
        // While time is stopped the stick is held reset, so no input carries over when time
        // resumes.
        if (Time.timeScale > 0)
        {
            // If there is at least one finger touching the screen
            if (Input.touchCount > 0)
            {
                // Find first touch phase began
                if (Input.GetTouch(0).phase == TouchPhase.Began)
                {
                    // Get the origin
                    position = Input.GetTouch(0).position;
                    // Origin is fixed at touch start. Child 0 stays there, and child 1 follows the
                    // finger below.
                    origin = position;
                    joystick.transform.GetChild(0).gameObject.SetActive(true);
                    joystick.transform.GetChild(1).gameObject.SetActive(true);
                    joystick.transform.GetChild(0).transform.position = position;
                    joystick.transform.GetChild(1).transform.position = position;
                }

                // Find first touch phase ending
                if (Input.GetTouch(0).phase == TouchPhase.Ended ||
                    Input.GetTouch(0).phase == TouchPhase.Canceled)
                {
                    // Just reset the joystick
                    ResetJoystick();
                }
                else
                {
                    // Check if the circle is active (aka controls are enabled)
                    if (joystick.transform.GetChild(1).gameObject.activeSelf)
                    {
                        // Get the position of touch
                        position = Input.GetTouch(0).position;
                        // Get the controls from origin to the touch position
                        position = GetRadius(origin, position, length);

                        joystick.transform.GetChild(1).transform.position = position;

                        // Get a vector from calculation
                        VJRvector = GetControls(position, origin);
                        // Scale the vector by the joystick radius
                        VJRnormals = new Vector2(VJRvector.x / length, VJRvector.y / length);
                    }

                }
            }

            // If there isn't at least 1 finger touching the screen
            else
            {
                // Then reset the joystick
                ResetJoystick();
            }
        }

        else
        {
            ResetJoystick();
        }

	}
	
	/// <summary>
	/// Moving burns fuel at fuelSpeed per second. Idle burns fuelTimes slower, which is half at the
	/// default 2. Movement is already scaled by speed and deltaTime before it drives the run
	/// animation speed.
	/// </summary>
	void FixedUpdate() {
        // Exact zero test works because ResetJoystick writes exact zeros, so any held, displaced
        // touch counts as moving.
        if (VJRnormals.x != 0 || VJRnormals.y != 0)
        {

            // Take fuel when player is active
            playerFuel.TakeFuel(Time.deltaTime * playerFuel.fuelSpeed);

            // Directions of moving
            movement = new Vector3(VJRnormals.x, 0f, VJRnormals.y);

            // Player direction ( looking )
            Quaternion targetRotation = Quaternion.LookRotation(movement, Vector3.up);

            // rotate and move separately

            // Speed of player
            movement = movement * speed * Time.deltaTime;

            // Player rotation
            Quaternion newRotation = Quaternion.Slerp(transform.rotation, targetRotation, Time.deltaTime * rotationSpeed);

            // Apply rotation
            playerRigidbody.MoveRotation(newRotation);

            // Apply move
            playerRigidbody.MovePosition(transform.position + movement);



            // Enable animations
            anim.enabled = true;

            // Play run animation
            anim.Play("run");

            // Control animations speed
            anim["run"].speed = movement.magnitude * speed;
            // Pitch eases 15% of the way toward 1.2 per physics step while moving, and back toward
            // 1 when idle.
            audios.pitch = Mathf.Lerp(audios.pitch, 1.2f, 0.15f);
        }

        else
        {
            // Take fuel when player isn't active
            playerFuel.TakeFuel(Time.deltaTime / fuelTimes * playerFuel.fuelSpeed);

            // Disable animations
            anim.enabled = false;

            // Set idle position
            anim["run"].speed = 1;

            audios.pitch = Mathf.Lerp(audios.pitch, 1f, 0.15f);
        }
	
	}
}
