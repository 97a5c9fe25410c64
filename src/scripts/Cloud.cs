using UnityEngine;

// A cloud of the sky's pool; GamePlay places it, it has no behaviour of its own
public class Cloud : MonoBehaviour 
{
}
