/*
 * Moves a steam puff upward each time UpdateMovement is called, starting from the position given
 * to InitSteam. Once the puff has risen moveRadius, it snaps back to the start and tells its
 * SteamPipe to show the loaded frame. Rise speed depends on the score passed to InitSteam. Puffs
 * tied to a secret entrance pipe do not move.
 */
using UnityEngine;

public class Steam : MonoBehaviour
{
    Vector3 steamStartPos;
    Vector3 steamStartLocalScale;
    Vector3 moveVector = new Vector3(0, 5f, 0);
    bool movingUp = true;

    public Transform buzzSound;

    public Transform steamFrame;

    float steamVelocityUp = 5;
    float steamVelocityUpEasy = 5;
    float steamVelocityUpMedium = 7;
    float steamVelocityUpHard = 8;
    float moveRadius = 6;
    float hardMoveRadius = 6;
    float easyMoveRadius = 7;

    float eelFrameDelay = 0.3f;
    float eelFrameTimer;

    bool eelOn = true;
    int collisionCount;

    SteamPipe steamPipe;

    bool steamGrounded;
    public string steamID = string.Empty;

    bool steamSoundDisabled = true;

    /// <summary>
    /// Score above hard gives 8, above medium gives 7, otherwise 5. The radius is always set to the
    /// easy value of 7.
    /// </summary>
    public void InitSteam(Vector3 startPos, int cloudCount, SteamPipe thePipe)
    {
        steamPipe = thePipe;
        steamStartPos = startPos;

        if (cloudCount > GlobalSettings.hardDifficultyScore)
        {
            steamVelocityUp = steamVelocityUpHard;
        }
        else if (cloudCount > GlobalSettings.mediumDifficultyScore)
        {
            steamVelocityUp = steamVelocityUpMedium;
        }
        else
        {
            steamVelocityUp = steamVelocityUpEasy;
        }

        moveRadius = easyMoveRadius;
        moveVector.y = steamVelocityUp;
    }

    void Start()
    {
    }

    void Update()
    {
    }

    void OnTriggerEnter(Collider other)
    {
    }

    public bool IsVisible()
    {
        if (steamFrame.GetComponent<Renderer>().isVisible)
        {
            return true;
        }
        return false;
    }

    public void GroundSteam()
    {
        steamGrounded = true;
    }

    public void DisableSteamSounds()
    {
        steamSoundDisabled = true;
    }

    public void EnableSteamSounds()
    {
        steamSoundDisabled = false;
    }

    /// <summary>
    /// Example: at speed 5 and radius 7, a puff takes about 1.4 s from start to reset. A null pipe
    /// still moves, but signals nothing on reset.
    /// </summary>
    public void UpdateMovement(Transform theSkater)
    {
        if (steamPipe != null && steamPipe.IsSecretEntrancePipe())
        {
            return;
        }

        transform.position = new Vector3(transform.position.x + moveVector.x * Time.smoothDeltaTime, transform.position.y + moveVector.y * Time.smoothDeltaTime, transform.position.z);

        float startY = steamStartPos.y;
        float currentY = transform.position.y;
        if (currentY - startY >= moveRadius)
        {
            transform.position = steamStartPos;
            if (steamPipe != null)
            {
                steamPipe.SetLoadedFrame();
            }
        }
    }
}
