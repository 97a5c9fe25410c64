/*
 * Shows a steam pipe as empty or loaded by toggling two frame transforms. A Steam puff calls
 * SetLoadedFrame when it resets. Each UpdateMovement call then counts time and switches the pipe
 * back to empty after a delay that shrinks with difficulty, playing the steam sound when enabled.
 * Secret entrance pipes turn off their fire collider and skip this timing.
 */
using UnityEngine;

public class SteamPipe : MonoBehaviour
{
    public Transform pipeEmptyFrame;
    public Transform pipeLoadedFrame;

    bool pipeLoaded;
    float pipeLoadedTimer;
    float pipeLoadedDelay = 0.5f;

    public Transform steamSound;
    public Transform steamPipeFireCollider;

    bool steamSoundDisabled = true;

    bool secretEntrance;

    public string pipeID = string.Empty;

    /// <summary>
    /// Keeps exactly one of the two frames visible.
    /// </summary>
    void UpdateFrame()
    {
        if (pipeLoaded)
        {
            Helpers.HideItem(pipeEmptyFrame);
            Helpers.ShowItem(pipeLoadedFrame);
        }
        else
        {
            Helpers.ShowItem(pipeEmptyFrame);
            Helpers.HideItem(pipeLoadedFrame);
        }
    }

    public bool IsSecretEntrancePipe()
    {
        return secretEntrance;
    }

    /// <summary>
    /// Builds an ordinary pipe that is not a secret entrance.
    /// </summary>
    public void InitSteamPipe(Vector3 pos, int flyCount)
    {
        InitSteamPipe(pos, flyCount, false);
    }

    /// <summary>
    /// Starts unloaded. Score above hard waits 0.25 s, above medium waits 0.35 s, otherwise 0.5 s.
    /// pipeLoadedTimer is not reset here.
    /// </summary>
    public void InitSteamPipe(Vector3 pos, int flyCount, bool secretEntrance)
    {
        this.secretEntrance = secretEntrance;

        transform.position = pos;

        pipeLoaded = false;
        UpdateFrame();

        if (flyCount > GlobalSettings.hardDifficultyScore)
        {
            pipeLoadedDelay = 0.25f;
        }
        else if (flyCount > GlobalSettings.mediumDifficultyScore)
        {
            pipeLoadedDelay = 0.35f;
        }
        else
        {
            pipeLoadedDelay = 0.5f;
        }

        // With its collider off, a secret entrance pipe gives no trigger contact.
        if (secretEntrance)
        {
            steamPipeFireCollider.GetComponent<Collider>().enabled = false;
        }
        else
        {
            steamPipeFireCollider.GetComponent<Collider>().enabled = true;
        }
    }

    /// <summary>
    /// Counts as visible if either frame's renderer is visible.
    /// </summary>
    public bool IsVisible()
    {
        if (pipeEmptyFrame.GetComponent<Renderer>().isVisible || pipeLoadedFrame.GetComponent<Renderer>().isVisible)
        {
            return true;
        }
        return false;
    }

    public void DisableSteamPipeSounds()
    {
        steamSoundDisabled = true;
    }

    public void EnableSteamPipeSounds()
    {
        steamSoundDisabled = false;
    }

    public void SetLoadedFrame()
    {
        pipeLoaded = true;
        UpdateFrame();
    }

    public void SetUnloadedFrame()
    {
        pipeLoaded = false;
        UpdateFrame();
    }

    public void UpdateMovement(Transform thePlayer)
    {
        if (secretEntrance)
        {
            return;
        }

        // Time counts only while loaded. Example: with a 0.35 s delay, the pipe empties on the
        // first call where the total reaches 0.35 s.
        if (pipeLoaded)
        {
            pipeLoadedTimer += Time.smoothDeltaTime;
            if (pipeLoadedTimer >= pipeLoadedDelay)
            {
                pipeLoadedTimer = 0;
                pipeLoaded = false;
                UpdateFrame();
                // Sound needs global sound on and EnableSteamPipeSounds called, since pipes start
                // with their sound disabled.
                if (GlobalSettings.soundEnabled && !steamSoundDisabled)
                {
                    steamSound.GetComponent<AudioSource>().Play();
                }
            }
        }
    }
}
