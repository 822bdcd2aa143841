/*
 * An empty component; its Start does nothing.
 */
using UnityEngine;

public class RoundString : MonoBehaviour
{
	void Start()
	{
	}
}
