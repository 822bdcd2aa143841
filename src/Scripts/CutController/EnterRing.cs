/*
 * Trigger volume that starts the ring-entry sequence when a collider tagged Player enters it.
 */
using UnityEngine;

public class EnterRing : MonoBehaviour {
    void OnTriggerEnter(Collider col)
    {
        if(col.gameObject.CompareTag("Player"))
        {
            CutController.Instance.EnterRingMethod();
            Debug.Log("S");
        }
    }
}
