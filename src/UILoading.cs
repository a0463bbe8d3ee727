/*
 * Spins the attached object clockwise at a frame-rate-independent speed.
 */
using UnityEngine;

public class UILoading : MonoBehaviour
{
    /// <summary>
    /// Degrees per second around the view axis; the negative forward vector makes the spin
    /// clockwise.
    /// </summary>
    public float rotateSpeed = 300f;
    void Update()
    {
        transform.Rotate(-Vector3.forward * rotateSpeed * Time.deltaTime);
    }
}
