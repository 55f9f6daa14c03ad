/*
 * A dropped coin slides toward a random x/z point within atstumas of its spawn, cycles a 4 by 4
 * sprite sheet, blinks after blinkTime and is destroyed after destroyTime; touching a collider
 * named car adds coinValue to ScoreManager.cash, plays a sound and destroys the coin.
 */
using UnityEngine;

public class coinRotation : MonoBehaviour {

    private float timer, ax, az;
    Vector3 newV;
    int x = 1;
    int y = 1;
    bool blink;
    public int coinValue = 10;
    public AudioClip cn;
    public float atstumas = 2, speed = 0.05f;
    public float destroyTime = 5;
    public float blinkTime = 3;
    public float ismetimas = 0.12f;
    private SoundPlay soundPlay;

    void Awake()
    {
        soundPlay = (GameObject.FindGameObjectWithTag("Sounds")).GetComponent<SoundPlay>();
        Invoke("DestroyMe", destroyTime);
        ax = Random.Range(-atstumas, atstumas);
        az = Random.Range(-atstumas, atstumas);
        Invoke("blinkCoin", blinkTime);
        newV = transform.position + new Vector3(ax, 0, az);
    }	
	// Update is called once per frame
	void Update () {
        if(blink){
            // Hidden for the first quarter second of every half second.
            if (Time.fixedTime % 0.5 < 0.25){
                transform.GetChild(0).renderer.enabled = false;
            }
            else
            {
                transform.GetChild(0).renderer.enabled = true;
            }
        }
        // Lerp by a fixed fraction per frame, not scaled by time: with ismetimas 0.12 each frame
        // covers 12% of the remaining distance.
        transform.position = new Vector3(Mathf.Lerp(transform.position.x,newV.x,ismetimas), transform.position.y, Mathf.Lerp(transform.position.z, newV.z, ismetimas));
        timer += Time.deltaTime;
        // Every speed seconds x advances through 1 to 4, then y moves to the next row, wrapping
        // after 4.
        if (timer>speed){
            timer = 0;
            x++;
            if (x >= 5)
            {
                x = 1;
                y++;
            }
            if (y >= 5)
            {
                y = 1;
            }
        }
        Vector2 uvSize = new Vector2(x,y);
        // Frame (x, y) maps to offset (0.25(x-1), 1-0.25y); frame (1,1) is the top-left tile at
        // (0, 0.75).
        transform.GetChild(0).renderer.material.SetTextureOffset("_MainTex", new Vector2(0.25f * (uvSize.x - 1), 1 - 0.25f * uvSize.y));
        transform.GetChild(0).renderer.material.SetTextureScale("_MainTex", new Vector2(0.25f, 0.25f));
    }
    void DestroyMe()
    {
        CancelInvoke();
        DestroyObject(gameObject);
    }
    void OnTriggerEnter(Collider other)
    {
        if(other.name=="car")
        {
            blink = false;
            CancelInvoke();
            soundPlay.PlaySound(cn);
            ScoreManager.cash += coinValue;
            Destroy(gameObject);
        }
    }
    void blinkCoin()
    {
        blink = true;
    }
}
