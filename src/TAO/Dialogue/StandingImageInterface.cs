/*
 * A MonoBehaviour with no fields or methods of its own.
 */
using UnityEngine;

namespace TAO.Dialogue
{
    public class StandingImageInterface : MonoBehaviour
    {
        
    }
}
