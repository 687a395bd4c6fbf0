/*
 * Moves and steers the player and resolves what the player runs into. Update samples steering
 * input into currentSteer (zeroed while paused), and FixedUpdate turns it into a rotation of the
 * parent root about Z, scaled by SteerSpeed, while acceleration climbs toward 1. A sphere cast
 * ahead of the player either collects an Interactable, spends a life, only shakes during the
 * invincibility window, or crashes and calls GameManager.OnGameOver. Reset writes root's rotation,
 * so it depends on Start having assigned root.
 */
namespace VelnoLia.TunnelRush
{
    using UnityEngine;

/// <summary>
/// Handles movement and collisions of the player
/// </summary>
public class PlayerControl : MonoBehaviour
{
    public static PlayerControl instance;

    [Tooltip("Starting speed of the player")]
    public float baseSpeed = 60f;
    public float baseSteerSpeed = 80f;
    public float accelTime = 5f;

    public Transform mainCamera;

    [Header("Collision")]
    public bool isInvincible;
    public float collisionRadius = 0.5f;

    [Header("Mobile Options")]
    [Tooltip("What input method to use on mobile devices")]
    public MobileInputMode inputMode = MobileInputMode.Accelerometer;
    [Tooltip("How sensitive the turning is to changes in the device orientation")]
    [Range(1f, 15f)]
    public float accelerometerSensitivity = 8f;

    /// <summary>
    /// Clamping at 24 and dividing by 20 caps mobile steering at 1.2, the same scale the desktop
    /// axis gets.
    /// </summary>
    private const float MaxTiltAngle = 24f;   // Largest head tilt (in degrees) that GetSteerInput() turns into steering

    private int interactLayer;

    private Transform root; // main camera is a child of the root

    // state data
    private float acceleration = 1f;
    private bool crashed;
    private float invincibleTimer;
    private float speedMultiplier = 1f;
    private int numLives;
    private float currentSteer;
    private bool insideTunnel = true;


    // Getters
    public float Speed
    {
        get {
                if (crashed)
                    return 0;
                
                // Perlin noise of roughly 0 to 1 becomes -1 to 1, so speed wobbles about ±2; e.g.
                // base 60 at full acceleration gives about 58 to 62.
                float speed = acceleration * speedMultiplier * baseSpeed;
                float wobble = 2f * Mathf.PerlinNoise(Time.time, 0f) - 1f; 
                speed += 2f * wobble;
                return speed;

        }
    }
    public float SteerSpeed { get { return crashed ? 0 : acceleration * speedMultiplier * baseSteerSpeed; } }
    public float SpeedMultiplier
    {
        get { return speedMultiplier; }
        // Only an upper cap; SectionBreak multiplies by its factor, so 1.5 applied twice gives
        // 2.25, stored as 2.
        set { speedMultiplier = Mathf.Min(2f, value); }
    }

    public bool InsideTunnel { get { return insideTunnel; } set { insideTunnel = value; } }


    void Awake()
    {
        instance = this;
    }

    void Start()
    {
        root = transform.parent;
        interactLayer = LayerMask.NameToLayer("Interactable");
    }

    public void Reset()
    {
        crashed = false;
        // FixedUpdate adds deltaTime / accelTime each step, so from 0.5 with accelTime 5 full
        // speed comes after 2.5 seconds.
        acceleration = 0.5f;
        speedMultiplier = 1f;
        insideTunnel = true;
        root.rotation = Quaternion.identity;
    }

    public void Revive()
    {
        // Restarts at three-quarter acceleration with the same 2-second invincibility a lost life
        // gives; speedMultiplier and root rotation are kept.
        crashed = false;
        acceleration = 0.75f;
        invincibleTimer = 2f;
    }

    float GetSteerInput()
    {
        if (!Application.isMobilePlatform)
        {
            return Input.GetAxis("Horizontal") * 1.2f;
        }
        // Mobile Input:

        float input = 0;
        // eulerAngles.z lies in 0 to 360, so a small angle is a tilt one way and an angle near 360
        // a tilt the other way. E.g. 10 gives -0.5, 350 gives +0.5, and 30 is clamped to 24,
        // giving -1.2.
        float tilt = mainCamera.localRotation.eulerAngles.z;

        if (tilt < 90f)
        {
                if (tilt > MaxTiltAngle)
                    tilt = MaxTiltAngle;
                input = -tilt / 20f;
        }
        else
        {
            tilt = 360f - tilt;
            if (tilt > MaxTiltAngle)
                tilt = MaxTiltAngle;
            input = tilt / 20f;
        }

        return input;

        }

    void Update()
    {
        if (GameManager.CurrentState == GameManager.GameState.Paused)
        {
            currentSteer = 0;
            return;
        }

        currentSteer = GetSteerInput();
    }

    void FixedUpdate()
    {
        // Don't move the player if they're crashed, or the game is in the menus
        if (crashed || GameManager.CurrentState == GameManager.GameState.InMenus)
            return;

        // update acceleration
        acceleration = Mathf.Min(1f, acceleration + Time.deltaTime / accelTime);

        // update invincible timer
        if (invincibleTimer > 0f)
            invincibleTimer -= Time.deltaTime;
        
        // calc steering amount
        float steer = currentSteer * Time.deltaTime;
        if (!insideTunnel)
            steer = -steer;

        // rotate root Z axis
        root.Rotate(Vector3.forward, steer * SteerSpeed, Space.Self);

        // check for collisions
        float moveDist = 1.25f * Speed * Time.deltaTime;
        RaycastHit hit;
        // The cast starts one radius behind and runs moveDist plus a diameter. E.g. Speed 60 and
        // deltaTime 0.02 give moveDist 1.5 and a cast of 2.5 with radius 0.5.
        if (Physics.SphereCast(transform.position - collisionRadius * Vector3.forward, collisionRadius, Vector3.forward, out hit, moveDist + 2f * collisionRadius))
        {
            // Interactables are checked first, so they are collected even when a crash would
            // follow. isInvincible only blocks the final crash branch, so a hit with lives left
            // still costs one.
            if (hit.collider.gameObject.layer == interactLayer)
            {
                // destroy the interactable object
                Interactable i = hit.collider.gameObject.GetComponentInParent<Interactable>();
                if (i != null)
                    i.OnCollected();
            }
            else if (numLives > 0 && invincibleTimer <= 0f)
            {
                // lose a life
                acceleration = 0.3f;
                // Another hit within the next 2 seconds falls to the branch below and only shakes
                // and flashes.
                --numLives;
                invincibleTimer = 2f;
                Camera.main.SendMessage("Shake", 0.7f, SendMessageOptions.DontRequireReceiver);
                GameManager.FlashScreen(0.5f);
            }
            else if (invincibleTimer > 0f)
            {
                // flash screen if invincible
                Camera.main.SendMessage("Shake", 0.2f, SendMessageOptions.DontRequireReceiver);
                GameManager.FlashScreen(0.5f);
            }
            else if (!isInvincible)
            {
                // crash and burn
                SoundManager.PlaySfx("Explosion");
                // While crashed, Speed and SteerSpeed return 0 and FixedUpdate exits early until
                // Reset or Revive clears it.
                crashed = true;
                Camera.main.SendMessage("Shake", 0.5f, SendMessageOptions.DontRequireReceiver);
                GameManager.FlashScreen(2f);
                GameManager.OnGameOver();
                    Debug.Log("crash");
            }
        }
    }

    
    public enum MobileInputMode
    {
        Touch,
        Accelerometer
    }
}
}
