/*
 * A stationary enemy that attacks the player only while the "gotHits" preference reads 1. Start
 * resets that flag to 0 and finds the "Player" object. Update checks the flag every frame: when it
 * is set, Update schedules Attack; otherwise it clears the blood overlay and cancels pending
 * Attack and Spark calls. Attack turns the model toward the player and fires through BulletFire,
 * which spaces shots by fireRate and pauses after each burst. Attack also casts a ray whose result
 * sets isDrawBloodTexture, which OnGUI reads to draw the full-screen texture.
 */
using System;
using UnityEngine;
using UnityScript.Lang;

[Serializable]
public class StaticEnemyAI1 : MonoBehaviour
{
    /// <summary>
    /// Overwritten in Start by the object named "Player", so any value set in the Inspector is
    /// replaced.
    /// </summary>
    public Transform player;

    public Transform model;

    public Transform flamePos;

    public Transform bullet;

    public Transform bulletPosition;

    public GameObject flame;

    public AudioClip playerHit1;

    private float nextFire;

    private float fireRate;

    private float bulletSpeed;

    private float stopMiniTankFireing;

    private int countBullets;

    /// <summary>
    /// The int cast truncates the distance, so 7.9 units becomes 7.
    /// </summary>
    public int Distanc;

    private float tempspeed;

    public float localSpeed;

    private float time;

    private bool isZombieHit;

    private bool isZombieRun;

    [NonSerialized]
    public static bool isZombieHitPlayer;

    public bool isDrawBloodTexture;

    private bool ismoving;

    private bool isMachineFire;

    public Texture bloodTexture;

    public StaticEnemyAI1()
    {
        // A 0.2 s gap between shots allows at most five shots per second.
        fireRate = 0.2f;
        bulletSpeed = 5f;
        localSpeed = 5f;
        ismoving = true;
    }

    public virtual void Start()
    {
        PlayerPrefs.SetInt("gotHits", 0);
        player = GameObject.Find("Player").transform;
        tempspeed = localSpeed;
    }

    public virtual void Update()
    {
        Distanc = (int)Vector3.Distance(player.position, transform.position);
        if (PlayerPrefs.GetInt("gotHits") == 1)
        {
            Invoke("Attack", 0);
        }
        else
        {
            isDrawBloodTexture = false;
            CancelInvoke("Attack");
            CancelInvoke("Spark");
        }
    }

    public virtual void OnGUI()
    {
        if (isDrawBloodTexture)
            GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), bloodTexture);
    }

    public virtual void Attack()
    {
        // The model turns part of the way each call, using deltaTime * 9 as the fraction; at 60
        // fps that is about 15% of the remaining angle per frame.
        model.rotation = Quaternion.Slerp(model.rotation, Quaternion.LookRotation(player.position - model.position), Time.deltaTime * 9);
        // Zeroing x and z keeps the model upright, so it only turns about the vertical axis.
        model.eulerAngles = new Vector3(0, model.eulerAngles.y, 0);
        // stopMiniTankFireing starts at 0, so firing is allowed at once until the first burst sets
        // a pause.
        if (Time.time > stopMiniTankFireing)
            Invoke("BulletFire", 0);
        // The IsInvoking check keeps only one Spark pending, and the first one appears 0.5 s after
        // the attack begins.
        if (!IsInvoking("Spark"))
            Invoke("Spark", 0.5f);
        isZombieRun = false;
        Vector3 p = player.position - transform.position;
        RaycastHit m_hit1 = new RaycastHit();
        // The ray starts 0.2 units above the enemy and only the first collider it hits counts. If
        // the ray hits nothing, the overlay flag keeps its previous value.
        if (Physics.Raycast(transform.position + new Vector3(0, 0.2f, 0), p, out m_hit1))
        {
            Vector3 incomingVec = m_hit1.point - transform.position;
            Vector3 newVec = Vector3.Reflect(incomingVec, m_hit1.normal);
            Debug.DrawLine(transform.position, m_hit1.point, Color.red);
            Debug.DrawRay(m_hit1.point, newVec, Color.green);
            if (m_hit1.collider.tag == "Player" || m_hit1.collider.tag == "MainCamera")
            {
                isDrawBloodTexture = true;
                print("hit the player");
            }
            else
                isDrawBloodTexture = false;
        }
    }

    public virtual void PlayerHit()
    {
        audio.PlayOneShot(playerHit1, 2);
    }

    public virtual void ForDrawingBloodTexture()
    {
        isDrawBloodTexture = false;
    }

    public virtual void Spark()
    {
        GameObject spark = (GameObject)GameObject.Instantiate(flame, flamePos.transform.position, flamePos.transform.rotation);
        GameObject.Destroy(spark, 7e-06f);
        // Spark reschedules itself every 25 s until CancelInvoke in Update removes it; Attack adds
        // none while one is pending.
        Invoke("Spark", 25);
    }

    public virtual AudioSource PlayAudioClip(AudioClip clip, Vector3 position, float volume)
    {
        GameObject soundGameObject = new GameObject("One shot audio");
        soundGameObject.transform.position = position;
        AudioSource newAudio = (AudioSource)soundGameObject.AddComponent(typeof(AudioSource));
        newAudio.clip = clip;
        newAudio.volume = volume;
        newAudio.minDistance = 20;
        newAudio.Play();
        GameObject.Destroy(soundGameObject, clip.length);
        return newAudio;
    }

    public virtual void BulletFire()
    {
        if (ismoving && Time.time > nextFire)
        {
            // The hit sound plays with every shot, at volume scale 2.
            Invoke("PlayerHit", 0);
            isMachineFire = true;
            Quaternion bulletRotation = Quaternion.LookRotation(player.transform.position - transform.position);
            Transform newBullet = GameObject.Instantiate(bullet, bulletPosition.position, bulletRotation) as Transform;
            // Stops the new bullet from colliding with the enemy's own collider where it spawns.
            Physics.IgnoreCollision(newBullet.collider, collider, true);
            GameObject.Destroy(newBullet.gameObject, 2.5f);
            nextFire = Time.time + fireRate;
            countBullets++;
            // The counter resets on the fifteenth shot, so a burst lasts about 15 × 0.2 = 3 s.
            if (countBullets > 14)
            {
                countBullets = 0;
                // The guns pause for 3 s after the burst.
                stopMiniTankFireing = 3 + Time.time;
                isMachineFire = false;
            }
        }
    }
}
