using UnityEngine;

// ############################################################################
// PlayerExtraHeadCollider implements a child/extension colliding object to
// PlayerScript. Hazards touching this extra region are passed on to the
// PlayerScript as if they had hit the player.
//
// ############################################################################
public class PlayerExtraHeadCollider : MonoBehaviour
{
    public PlayerScript thePlayerScript;
    
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }

    // ===================================================================================================
    void OnTriggerEnter(Collider other)
    {
        // With the setting off, this region ignores every collision.
        if (!GlobalSettings.addExtraCollisionRegionToRHSOfHead)
        {
            return;
        }

        // Only the listed hazard tags are forwarded. The Player tag and any unlisted tag are
        // ignored, so the player never triggers its own extra region.
        switch (other.gameObject.tag)
        {
        case "Player":
            break;
        case "Spider":
            // Passes the hazard's own collider, so PlayerScript handles it exactly as a hit on the
            // main collider.
            thePlayerScript.OnTriggerEnter(other);
            break;
        case "Squid":
            thePlayerScript.OnTriggerEnter(other);
            break;
        case "Fire":
            thePlayerScript.OnTriggerEnter(other);
            break;
        case "Steam":
            thePlayerScript.OnTriggerEnter(other);
            break;
        case "Crab":
            thePlayerScript.OnTriggerEnter(other);
            break;
        case "Bullet":
            thePlayerScript.OnTriggerEnter(other);
            break;
        }
    }
}
