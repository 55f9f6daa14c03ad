using UnityEngine;

public class PlayerMovement : MonoBehaviour
{
    public float speed = 6f;            // The speed that the player will move at.
	public float rotationSpeed = 10f;   // Rotation speed character
    public float fuelTimes = 2f;        // This value is used to multiply fuel taking speed;

    private Vector3 movement;                   // The vector to store the direction of the player's movement.
    private Animation anim;                     // Reference to the animator component.
    private Rigidbody playerRigidbody;          // Reference to the player's rigidbody.
    private GarageManager garageManager;
    private int floorMask;                      // A layer mask so that a raycast can be set up to interact with just the floor.
    private float camRayLength = 100f;          // The length of the ray from the camera into the scene.
    private PlayerFuel playerFuel;
    private AudioSource audios;
	public SoundPlay soundplay;
	public AudioClip startE;


    private void Awake()
    {
        garageManager = GameObject.FindGameObjectWithTag("GM").GetComponent<GarageManager>();
        // The first AudioSource's pitch follows movement below.
        audios = GetComponents<AudioSource>()[0];

        if (PlayerPrefs.GetInt("sounds") == 1)
        {
            audios.volume = 0;
        }

        // A controls pref of 1 turns off this steering script, but the rest of Awake still runs.
        if (PlayerPrefs.GetInt("controls") == 1)
        {
            GetComponent<PlayerMovement>().enabled = false;
        }
       // Create a layer mask for the floor layer.
       floorMask = LayerMask.GetMask ("Floor");

        //Get animation
        anim = GetComponent<Animation>();

        // Set up references.
        playerRigidbody = GetComponent <Rigidbody> ();

        playerFuel = GetComponent<PlayerFuel>();        // Get reference to PlayerFuel script;

        // if player prefs switches that part, this part calc the speed of the player from garage upgrades
        if (PlayerPrefs.GetInt("engine") > 0)
        {
            // Engine level N uses upgrade index N-1, and level 0 means no upgrade; for example,
            // speed 6 with 0.2 gives 7.2.
            speed = speed * (1 + garageManager.enginePercentage[PlayerPrefs.GetInt("engine") - 1]);
        }

        // Applied after the upgrade, so it scales the upgraded speed; any damage1 above 0 triggers
        // it.
        if (PlayerPrefs.GetInt("damage1") > 0)          // If player has less than 100% engine health, he loses some speed
        {
            speed = speed * garageManager.damagedEnginePerc; 
        }
    }

    /// <summary>
    /// Runs in FixedUpdate because it moves the Rigidbody, where Time.deltaTime returns the fixed
    /// timestep.
    /// </summary>
    void FixedUpdate()
    {
        // Turn the player to face the mouse cursor.
        TurningAndMoving();

    }

    void TurningAndMoving ()
    {
        // When user uses fire1 button on PC or presses the screen on mobile
        if (Input.GetButton ("Fire1"))
        {
            // Create a ray from the mouse cursor on screen in the direction of the camera.
            Ray camRay = Camera.main.ScreenPointToRay (Input.mousePosition);

            // Create a RaycastHit variable to store information about what was hit by the ray.
            RaycastHit floorHit;

            // Perform the raycast and if it hits something on the floor layer...
            if(Physics.Raycast (camRay, out floorHit, camRayLength, floorMask))
            {
                // Take some fuel
                playerFuel.TakeFuel(Time.deltaTime * playerFuel.fuelSpeed);

                
                // Create a vector from the player to the point on the floor the raycast from the mouse hit.
                Vector3 playerToMouse = floorHit.point - transform.position;

                // Ensure the vector is entirely along the floor plane.
                playerToMouse.y = 0f;

                // Within 1 unit of the hit point the player stops, so it does not jitter around
                // the target, yet fuel was already taken at the full rate.
                if (Vector3.Distance(floorHit.point, transform.position) > 1f)
                {
                    anim.enabled = true;
                    anim.Play("run");
                    
                    Quaternion newRotation = Quaternion.LookRotation(playerToMouse);          // Look in mouse directino
                    // Scaled per step so that speed is in units per second.
                    movement = playerToMouse.normalized * speed * Time.deltaTime;              // Move in mouse direction
                   
                    // Rotate and move character smoothly using physics Rigidbody
                    Quaternion newRotatione = Quaternion.Slerp(transform.rotation, newRotation, Time.deltaTime * rotationSpeed);
                    playerRigidbody.MoveRotation(newRotatione);
                    // Moved through the Rigidbody so that the physics step applies the change.
                    playerRigidbody.MovePosition(transform.position + movement);

                    // Engine pitch eases 15% per step toward 1.2 while moving and back to 1 when
                    // stopped.
                    audios.pitch = Mathf.Lerp(audios.pitch, 1.2f, 0.15f);

                }
                else
                {
                    audios.pitch = Mathf.Lerp(audios.pitch, 1f, 0.15f);
                    anim.enabled = false;
                }
            }
            else
            {
                // Take some fuel;
                playerFuel.TakeFuel(Time.deltaTime / fuelTimes * playerFuel.fuelSpeed);
            }
        }
        else
        {
            // While idle, or when the ray misses the floor, fuel burns at 1/fuelTimes of the full
            // rate, so 2 halves it.
            audios.pitch = Mathf.Lerp(audios.pitch, 1f, 0.15f);
            anim.enabled = false;
            //Take some fuel;
            playerFuel.TakeFuel(Time.deltaTime / fuelTimes * playerFuel.fuelSpeed);
        }


    }

}
